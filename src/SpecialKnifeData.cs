/// <summary>
/// Holds an index and a float progress value as public fields, with no logic.
/// </summary>
public class SpecialKnifeData
{
    public int curIndex;
    public float Progress;
}
