namespace Library
{
    // A tag that closes itself, with its attributes, as MyXML.Parse hands it on.
    public class MyXMLTagEmpty
    {
        public string name;
        public MyXMLList list;

        public MyXMLTagEmpty(string name, MyXMLList list)
        {
            this.name = name;
            this.list = list;
        }
    }
}
