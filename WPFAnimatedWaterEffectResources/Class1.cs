namespace WPFAnimatedWaterEffectResources
{
    /// <summary>
    /// Holds the sample pictures as resources. MainWindow constructs it so that the assembly
    /// loads before the pictures are read by pack URI.
    /// </summary>
    public class Class1
    {
    }
}
