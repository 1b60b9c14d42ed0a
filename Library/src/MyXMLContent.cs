namespace Library
{
    // Text between tags, unescaped, as MyXML.Parse hands it on.
    public class MyXMLContent
    {
        public string text;

        public MyXMLContent(string text)
        {
            this.text = text;
        }
    }
}
