using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Library
{
	/// <summary>
	/// A call of the "Product" web service, the service mode of the product loaders: the request
	/// &lt;Data&gt;&lt;Gate/&gt;&lt;Service/&gt;&lt;Command/&gt;&lt;Parameter/&gt;&lt;/Data&gt;, signed as NETUpdate signs it, goes through
	/// the manager of the proxy setup with its wait popup. A call that fails is told to the user
	/// over the parent form, and the caller gets null.
	/// </summary>
	internal static class ProxyCall
	{
		internal static XmlElement Product(Form Parent, ProxySetup Setup, string Url, int Timeout, string Gate, string Key, string Command, string Parameters)
		{
			string xml = MyXMLText.Collapse(
				"<Data>" +
				"<Gate Data=\"" + MyXMLEscape.Out(Gate) + "\" />" +
				"<Service Data=\"Product\" />" +
				"<Command Data=\"" + Command + "\" />" +
				"<Parameter>" + Parameters + "</Parameter>" +
				"</Data>");
			string sign = Convert.ToBase64String(new MD5CryptoServiceProvider().ComputeHash(new UTF8Encoding().GetBytes(xml + Key)));
			try
			{
				ManagerObj Manager = Setup.GetManager();
				Manager.Url = Url;
				Manager.Timeout = Timeout;
				Manager.Parent = Parent;
				XmlDocument answer = new XmlDocument();
				answer.XmlResolver = null;
				answer.LoadXml(Manager.Service(xml, sign));
				if (answer["Data"]["Error"] != null)
				{
					throw new Exception(answer["Data"]["Error"].GetAttribute("Data"));
				}
				return answer["Data"];
			}
			catch (Exception e)
			{
				MyMessageBox.Show(Parent, "The web service could not answer.\r\n\r\n" + e.Message, "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Error, 1f, null);
				return null;
			}
		}

		internal static string Value(string Name, string Data)
		{
			return "<" + Name + " Data=\"" + MyXMLEscape.Out(Data) + "\" />";
		}

		internal static string Packets(Packet DataPerson, Packet DataIn, Packet DataOut)
		{
			return "<Person>" + DataPerson.MarkupOut(false) + "</Person><In>" + DataIn.MarkupOut(false) + "</In><Out>" + DataOut.MarkupOut(false) + "</Out>";
		}

		// The file that the answer's element Name holds in Base64, written to a new temporary
		// file for the caller to read in and delete.
		internal static string FileOf(XmlElement Answer, string Name)
		{
			string file = Path.GetTempFileName();
			File.WriteAllBytes(file, Convert.FromBase64String(Answer[Name].GetAttribute("Data")));
			return file;
		}
	}
}
