/*
 * Entry point for proxy configuration. The constructor loads machine and user settings, while
 * build settings stay at their defaults until the caller reads them for a gate and build. FormUser
 * and FormBuild show a dialog filled from the stored values and copy the edits back only on OK,
 * without writing to the registry. The overloads taking a WPF Window turn it into a Form owner and
 * map OK to true and anything else to false. GetManager builds a new ManagerSoap, applies proxy
 * settings to it and wraps it with the build's popup flag.
 */
using System.Xml;
using System.Windows;
using System.Windows.Forms;

namespace Library
{
	public delegate void EventProxyTimeoutRetry();
	public delegate void EventProxyTimeoutFail();

	public enum ProxyMode
	{
		Direct,
		Service
	}

	/// <summary>
	/// Wait holds ManagerObj's pump loop, Retry repeats the call, and Fail makes Service throw a
	/// timeout exception.
	/// </summary>
	public enum ProxyAction
	{
		Wait,
		Retry,
		Fail,
	}

	public class ProxySetup
	{
		public ProxyParamMachine ParamMachine;
		public ProxyParamUser ParamUser;
		public ProxyParamBuild ParamBuild;

		public ProxySetup()
		{
			ParamMachine = new ProxyParamMachine();
			ParamMachine.Read();

			ParamUser = new ProxyParamUser();
			ParamUser.Read();

			// ParamBuild is not read here, so UsePopup stays true unless the caller runs Read with
			// a gate and build.
			ParamBuild = new ProxyParamBuild();
		}

		public DialogResult FormMachine(Form form_parent, float grow_rate)
		{
			return FormMachine(form_parent, grow_rate, null);
		}

		public DialogResult FormMachine(Form form_parent, float grow_rate, XmlElement e)
		{
			return DialogResult.Cancel;
		}

		public bool? FormMachine(Window owner, float grow_rate, XmlElement e)
		{
			Form form_parent = UIThunk.WindowToForm(owner);

			bool? answer = false;
			if (FormMachine(form_parent, grow_rate, e) == DialogResult.OK)
			{
				answer = true;
			}
			return answer;
		}

		public DialogResult FormUser(Form form_parent, float grow_rate)
		{
			return FormUser(form_parent, grow_rate, null);
		}

		public DialogResult FormUser(Form form_parent, float grow_rate, XmlElement e)
		{
			// grow_rate is passed unchanged to the form's constructor.
			FormSetupUser TheForm = new FormSetupUser(grow_rate);

			if (e != null)
			{
				LangManager.PullControl(e, TheForm);
			}

			TheForm.UseProxy = ParamUser.UseProxy;
			TheForm.ProxyHost = ParamUser.ProxyHost;
			TheForm.ProxyPort = ParamUser.ProxyPort;
			TheForm.UseCredential = ParamUser.UseCredential;
			TheForm.CredUser = ParamUser.CredUser;
			TheForm.CredPass = ParamUser.CredPass;
			TheForm.UseDomain = ParamUser.UseDomain;
			TheForm.DomainName = ParamUser.DomainName;

			DialogResult answer = TheForm.ShowDialog(form_parent);
			// Any result other than OK leaves ParamUser untouched.
			if (answer == DialogResult.OK)
			{
				ParamUser.UseProxy = TheForm.UseProxy;
				ParamUser.ProxyHost = TheForm.ProxyHost;
				ParamUser.ProxyPort = TheForm.ProxyPort;
				ParamUser.UseCredential = TheForm.UseCredential;
				ParamUser.CredUser = TheForm.CredUser;
				ParamUser.CredPass = TheForm.CredPass;
				ParamUser.UseDomain = TheForm.UseDomain;
				ParamUser.DomainName = TheForm.DomainName;
			}
			// Disposal comes after the values are copied out, because the form's properties are
			// read once ShowDialog returns.
			TheForm.Dispose();
			return answer;
		}

		public bool? FormUser(Window owner, float grow_rate, XmlElement e)
		{
			Form form_parent = UIThunk.WindowToForm(owner);

			bool? answer = false;
			if (FormUser(form_parent, grow_rate, e) == DialogResult.OK)
			{
				answer = true;
			}
			return answer;
		}

		public DialogResult FormBuild(Form form_parent, float grow_rate)
		{
			return FormBuild(form_parent, grow_rate, null);
		}

		public DialogResult FormBuild(Form form_parent, float grow_rate, XmlElement e)
		{
			FormSetupBuild TheForm = new FormSetupBuild(grow_rate);

			if (e != null)
			{
				LangManager.PullControl(e, TheForm);
			}

			TheForm.UsePopup = ParamBuild.UsePopup;

			DialogResult answer = TheForm.ShowDialog(form_parent);
			if (answer == DialogResult.OK)
			{
				ParamBuild.UsePopup = TheForm.UsePopup;
			}
			TheForm.Dispose();
			return answer;
		}

		public bool? FormBuild(Window owner, float grow_rate, XmlElement e)
		{
			Form form_parent = UIThunk.WindowToForm(owner);

			bool? answer = false;
			if (FormBuild(form_parent, grow_rate, e) == DialogResult.OK)
			{
				answer = true;
			}
			return answer;
		}

		public ManagerObj GetManager()
		{
			ManagerSoap Soap = new ManagerSoap();
			ParamMachine.Setup(Soap);
			// User settings are applied after machine ones, so if both set Soap.Proxy, the user's
			// proxy is the one kept.
			ParamUser.Setup(Soap);

			// Each call gives a new client and manager, so later changes to the parameters do not
			// reach managers already returned.
			return new ManagerObj(Soap, ParamBuild.UsePopup);
		}
	}
}
