namespace Library
{
    // A closing tag, as MyXML.Parse hands it on.
    public class MyXMLTagStop
    {
    }
}
