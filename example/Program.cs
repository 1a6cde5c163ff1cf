/*
 * Drives the game without the engine. It sends Awake to a GameStart component, which loads the
 * save or makes a new one. It prints the currencies, stage progress and items, then builds a wave
 * text from a label template 12 pixels wide. Finally it runs three Update frames and prints each
 * letter with its position.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the engine's part: starts the game, prints the player's progress, then runs the wave text
/// for a few frames.
/// </summary>
public class Program
{
    static void Main()
    {
        GameObject start = new GameObject();
        start.AddComponent<GameStart>();
        start.SendMessage("Awake");

        GameData data = GameData.Instance;
        Console.WriteLine("gold " + data.GetGold() + ", diamonds " + data.GetDiamond() + ", bone " + data.GetBone());
        Console.WriteLine("stage " + data.StageID + ", waves cleared " + data.StageProgressNum);
        foreach (CardData card in data.CardList)
        {
            Console.WriteLine("item " + card.ID + " x" + card.GetNum());
        }

        GameObject template = new GameObject();
        UILabel label = template.AddComponent<UILabel>();
        label.width = 12;
        GameObject wave = new GameObject();
        wave.AddComponent<LabelWaveEffectMono>().label = label;
        wave.SendMessage("Awake");
        for (int frame = 1; frame <= 3; frame++)
        {
            // The host sets the frame time before each Update, since there is no engine to do it.
            Time.deltaTime = 0.1f;
            wave.SendMessage("Update");
            Console.WriteLine("frame " + frame);
            // Awake made one child label per letter, in the order of the text.
            for (int i = 0; i < wave.transform.childCount; i++)
            {
                Transform letter = wave.transform.GetChild(i);
                Console.WriteLine("  '" + letter.GetComponent<UILabel>().text + "' at (" + letter.localPosition.x + ", " + letter.localPosition.y.ToString("0.00") + ")");
            }
        }
    }
}
