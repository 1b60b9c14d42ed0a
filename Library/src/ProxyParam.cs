/*
 * Keeps proxy settings at machine, user and build level, moving them between the Windows registry
 * and a ManagerSoap. The user settings live in a per-user "Proxy" key whose values are nested:
 * each flag decides whether the values under it are read or written. Setup turns those settings
 * into a WebProxy with optional credentials. The build settings hold one popup flag under a key
 * picked by gate and build names. ProxySetup reads these objects, lets dialogs edit them, and
 * calls Setup when it creates a manager.
 */
using System.Net;

namespace Library
{
	public class ProxyParamMachine
	{
		public ProxyParamMachine()
		{
			Reset();
		}

		public void Reset()
		{
		}

		public void Read()
		{
		}

		public void Write()
		{
		}

		public void Setup(ManagerSoap Soap)
		{
		}
	}

	public class ProxyParamUser
	{
		public bool UseProxy;
		public string ProxyHost;
		public int ProxyPort;
		public bool UseCredential;
		public string CredUser;
		public string CredPass;
		public bool UseDomain;
		public string DomainName;

		public ProxyParamUser()
		{
			Reset();
		}

		public void Reset()
		{
			UseProxy = false;
			ProxyHost = string.Empty;
			ProxyPort = 0;
			UseCredential = false;
			CredUser = string.Empty;
			CredPass = string.Empty;
			UseDomain = false;
			DomainName = string.Empty;
		}

		public void Read()
		{
			// Resetting first means values skipped behind a false flag, or a key that cannot be
			// opened, end as defaults: with UseProxy false the host stays empty and the port 0.
			Reset();

			WorkRegKey TheRegKey = new WorkRegKey(WorkRegType.WinUser, WorkRegMode.ReadOnly);

			if (WorkReg.KeyRoot(TheRegKey))
			{
				if (TheRegKey.StepIn("Proxy"))
				{
					UseProxy = MyConvert.ToBoolean(TheRegKey.Key.GetValue("UseProxy"));
					if (UseProxy)
					{
						ProxyHost = MyConvert.ToString(TheRegKey.Key.GetValue("ProxyHost"));
						ProxyPort = MyConvert.ToInt32(TheRegKey.Key.GetValue("ProxyPort"));
						UseCredential = MyConvert.ToBoolean(TheRegKey.Key.GetValue("UseCredential"));
						if (UseCredential)
						{
							CredUser = MyConvert.ToString(TheRegKey.Key.GetValue("CredUser"));
							CredPass = MyConvert.ToString(TheRegKey.Key.GetValue("CredPass"));
							UseDomain = MyConvert.ToBoolean(TheRegKey.Key.GetValue("UseDomain"));
							if (UseDomain)
							{
								DomainName = MyConvert.ToString(TheRegKey.Key.GetValue("DomainName"));
							}
						}
					}
				}
				// Close is reached whenever the root opened, including when the "Proxy" subkey is
				// missing.
				TheRegKey.Close();
			}
		}

		public void Write()
		{
			WorkRegKey TheRegKey = new WorkRegKey(WorkRegType.WinUser, WorkRegMode.ReadWrite);

			if (WorkReg.KeyRoot(TheRegKey))
			{
				if (TheRegKey.StepIn("Proxy"))
				{
					RegKeyUtil.ValueClear(TheRegKey.Key);

					TheRegKey.Key.SetValue("UseProxy", UseProxy);
					// Only values under switched-on flags are written, matching what Read will
					// look for.
					if (UseProxy)
					{
						TheRegKey.Key.SetValue("ProxyHost", ProxyHost);
						TheRegKey.Key.SetValue("ProxyPort", ProxyPort);
						TheRegKey.Key.SetValue("UseCredential", UseCredential);
						if (UseCredential)
						{
							TheRegKey.Key.SetValue("CredUser", CredUser);
							TheRegKey.Key.SetValue("CredPass", CredPass);
							TheRegKey.Key.SetValue("UseDomain", UseDomain);
							if (UseDomain)
							{
								TheRegKey.Key.SetValue("DomainName", DomainName);
							}
						}
					}
				}
				TheRegKey.Close();
			}
		}

		/// <summary>
		/// Does nothing when UseProxy is false, leaving Soap.Proxy as it was. With UseProxy on,
		/// host "proxy" and port 8080 give a WebProxy for that host and port. The domain is added
		/// to the credentials only when UseDomain is set.
		/// </summary>
		public void Setup(ManagerSoap Soap)
		{
			if (UseProxy)
			{
				IWebProxy FinalProxy = new WebProxy(ProxyHost, ProxyPort);
				if (UseCredential)
				{
					ICredentials FinalCredentials = null;
					if (UseDomain)
					{
						FinalCredentials = new NetworkCredential(CredUser, CredPass, DomainName);
					}
					else
					{
						FinalCredentials = new NetworkCredential(CredUser, CredPass);
					}

					FinalProxy.Credentials = FinalCredentials;
				}
				Soap.Proxy = FinalProxy;
			}
		}
	}

	public class ProxyParamBuild
	{
		public bool UsePopup;

		public ProxyParamBuild()
		{
			Reset();
		}

		public void Reset()
		{
			// UsePopup defaults to true, so popups stay on when the build key or its Proxy subkey
			// cannot be opened.
			UsePopup = true;
		}

		public void Read(string the_gate, string the_build)
		{
			Reset();

			WorkRegKey TheRegKey = new WorkRegKey(WorkRegType.WinUser, WorkRegMode.ReadOnly);

			// the_gate and the_build pick the per-build key through WorkReg.KeyBuild; both Read
			// and Write must pass the same pair.
			if (WorkReg.KeyBuild(TheRegKey, the_gate, the_build))
			{
				if (TheRegKey.StepIn("Proxy"))
				{
					UsePopup = MyConvert.ToBoolean(TheRegKey.Key.GetValue("UsePopup"));
				}
				TheRegKey.Close();
			}
		}

		public void Write(string the_gate, string the_build)
		{
			WorkRegKey TheRegKey = new WorkRegKey(WorkRegType.WinUser, WorkRegMode.ReadWrite);

			if (WorkReg.KeyBuild(TheRegKey, the_gate, the_build))
			{
				if (TheRegKey.StepIn("Proxy"))
				{
					RegKeyUtil.ValueClear(TheRegKey.Key);

					TheRegKey.Key.SetValue("UsePopup", UsePopup);
				}
				TheRegKey.Close();
			}
		}
	}
}
