namespace Zaltenex.QuavorixSDK.IO
{
    /// <summary>The photo feature an ImageFeaturesAsyncReader_Android reads.</summary>
    public enum FeatureExtractionType
    {
        ColorHistogram,
        Faces
    }
}
