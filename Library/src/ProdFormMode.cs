namespace Library
{
    /// <summary>
    /// How a host runs a product form: Stand, on its own with the agent and client pages and a
    /// quote store; Applet, the same without the store; Child, inside a host that owns the person
    /// data, with the description page.
    /// </summary>
    public enum ProdFormMode
    {
        Applet,
        Stand,
        Child
    }
}
