namespace Library
{
    public enum ImagingFade
    {
        /// <summary>The alpha changes at a constant rate from the top row to the bottom row.</summary>
        FadeConstant
    }
}
