namespace Library {

    /// <summary>
    /// The page surface that plug-ins print onto and the programs preview, print and store.
    /// </summary>
    public class Canvas {
    }
}
