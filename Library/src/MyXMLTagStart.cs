namespace Library
{
    // An opening tag, as MyXML.Parse hands it on.
    public class MyXMLTagStart
    {
        public string name;

        public MyXMLTagStart(string name)
        {
            this.name = name;
        }
    }
}
