/*
 * Checks that the wave effect gives each letter its own child label, spaced along x by the
 * template's width. Update then lifts each letter by a sine of its x plus the time passed.
 */
using UnityEngine;
using Xunit;

public class LabelWaveEffectTests
{
    [Fact]
    public void LettersAreLaidEndToEndAndRideTheSineWave()
    {
        GameObject template = new GameObject();
        UILabel label = template.AddComponent<UILabel>();
        label.width = 10;
        GameObject obj = new GameObject();
        obj.AddComponent<LabelWaveEffectMono>().label = label;
        obj.SendMessage("Awake");
        // Awake lays out a default text of 11 letters, one child each.
        Assert.Equal(11, obj.transform.childCount);
        Assert.Equal("w", obj.transform.GetChild(6).GetComponent<UILabel>().text);

        obj.GetComponent<LabelWaveEffectMono>().SetText("ab");
        Assert.Equal(2, obj.transform.childCount);
        Transform b = obj.transform.GetChild(1);
        Assert.Equal("b", b.GetComponent<UILabel>().text);
        // Letter b sits at index 1 × width 10 = 10.
        Assert.Equal(10, b.localPosition.x);

        Time.deltaTime = 0.5f;
        obj.SendMessage("Update");
        // After half a second the expected height is sin(x + 1.5) + 1 to five places, which is
        // sin(11.5) + 1 for b and sin(1.5) + 1 for a.
        Assert.Equal(Mathf.Sin(10 + 1.5f) + 1, b.localPosition.y, 5);
        Assert.Equal(Mathf.Sin(1.5f) + 1, obj.transform.GetChild(0).localPosition.y, 5);
    }
}
