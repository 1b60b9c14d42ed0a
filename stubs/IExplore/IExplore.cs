// Stand-in for the browser, IExplore.exe, that FormMPDA hands its help page and About's company
// links to: it shows nothing, and appends the address or file it was asked to show, one line a
// call, to IExplore.log beside it. Started as Process.Start does it from the install folder.
using System;
using System.IO;

class IExplore
{
    static void Main(string[] args)
    {
        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IExplore.log"), string.Join(" ", args) + Environment.NewLine);
    }
}
