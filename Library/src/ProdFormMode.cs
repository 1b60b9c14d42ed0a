namespace Library
{
    /// <summary>
    /// How a host runs a product form. There are three modes; the form's files name each of them
    /// in several ways (the pages a mode keeps show which names go together), so the other names
    /// are the same values:
    /// Stand, on its own with the agent and client pages and a quote store: Full, ModeCrystal, Edit;
    /// Applet, the same without the store: Quick, ModeWaterfall, Make;
    /// Child, inside a host that owns the person data, with the description page: Remote, ModeLimit.
    /// </summary>
    public enum ProdFormMode
    {
        Applet,
        Stand,
        Child,
        Full = Stand,
        ModeCrystal = Stand,
        Edit = Stand,
        Quick = Applet,
        ModeWaterfall = Applet,
        Make = Applet,
        Remote = Child,
        ModeLimit = Child
    }
}
