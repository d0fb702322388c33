/// <summary>
/// Linear rescale of a value from one range to another, unclamped.
/// </summary>
public class Map {

    public static float map(float value, float fromLow, float fromHigh, float toLow, float toHigh) {
        return toLow + (value - fromLow) * (toHigh - toLow) / (fromHigh - fromLow);
    }
}
