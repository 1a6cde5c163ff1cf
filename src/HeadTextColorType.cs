/// <summary>
/// Nine named values, AddHp through MP, numbered zero to eight in declaration order.
/// </summary>
public enum HeadTextColorType
{
	AddHp,
	DecHp,
	DecRage,
	Miss,
	DeBuff,
	IncBuff,
	Gold,
	Mianyi,
	MP
}
