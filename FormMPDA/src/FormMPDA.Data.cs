using	System;
using	System.Windows.Forms;

namespace FormMPDA {
  public partial class FormMPDA : Library.ProdForm {
    /// <summary>
    /// A click on a signature spot in the preview. If the spot is signed, the user is asked whether
    /// to remove the signature. If it is unsigned, the signature dialog opens. Tags marked certify
    /// are never changed.
    /// </summary>
    private void PreviewPrint_HotSpot( object tag ) {
      Library.StringTable strings = GetStringTable();
			if (tag is Library.CanvasSigTag) {
        Library.CanvasSigTag		tTag = (Library.CanvasSigTag)tag;
        Library.CanvasSigCap		sigCap = TheCanvas.GetSigCap(tTag.name);
        bool		doDraw = false;
				if (!tTag.certify) {
          if (sigCap.signed) {
						string	mCaption = strings["AskHeading"];
						string	mMessage = strings["AskRemoveSig"];
						if (Library.MyMessageBox.Show(this, mMessage, mCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, 1f, GetLangElement()) == DialogResult.Yes) {
							sigCap.signed = false;
              sigCap.bitmap = null;
							doDraw = true;
						}
          }
					else {
            Library.FormSignature		signatureForm = new Library.FormSignature();
            Library.LangManager.PullControl(GetLangElement(), signatureForm);
            signatureForm.Init.Parent = Init;
            signatureForm.Ratio = tTag.ratio;
            signatureForm.Base = tTag.baseline;
            signatureForm.CPen = tTag.color;
            // ShowDialog runs only when CanOpen returns true.
            if (signatureForm.CanOpen(this) && signatureForm.ShowDialog(this) == DialogResult.OK) {
              sigCap.signed = true;
              sigCap.bitmap = signatureForm.Signature;
              doDraw = true;
            }
            // The dialog is disposed whether it was accepted or not.
            signatureForm.Dispose();
          }
        }
        if (doDraw) {
          // The capture is written back before the redraw so that Draw sees it. Pages count from 1
          // but PreviewPrint counts from 0, so page 1 goes to index 0.
          TheCanvas.SetSigCap(tTag.name, sigCap);
          PreviewPrint[tTag.page - 1] = TheCanvas.Draw(tTag.page);
          PullDataPreview(false);
          QuoteDirty = true;
        }
      }
    }

		private void ShowHelpFile(string anchor) {
			// Nothing happens when the help file is missing. An empty anchor opens the file with
			// no "#" fragment.
			if (System.IO.File.Exists(RPath + OnlineHelp)) {
				string	target = RPath + OnlineHelp;
				if (anchor.Length > 0)
					target += "#" + anchor;
				// The target is quoted so that a path with spaces reaches the browser as one
				// argument.
				System.Diagnostics.Process.Start("IExplore.exe", "\"" + target + "\"");
			}
		}

		private void ShowTutorial() {
			System.Xml.XmlElement		element = GetLangElement();
			if (System.IO.File.Exists(RPath + OnlineTutor)) {
				Library.FormShow		fs = new Library.FormShow();
				// Language text is applied only when a language element exists.
				if (element != null)
					Library.LangManager.PullControl(element, fs);
				fs.RPath = RPath;
				fs.Init.Parent = Init;
				fs.TheShow.FileIn(RPath + OnlineTutor);
				fs.DoShow(this);
			}
		}

		/// <summary>
		/// Returns false to stop the caller's action. That happens on Cancel, when DoValue fails,
		/// or when the save does not take place, for example when no name is entered. With no
		/// unsaved changes, or on No, it returns true and the changes are discarded.
		/// </summary>
		private bool StoreResolve() {
			bool	result = true;
			if (QuoteDirty) {
				Library.StringTable	strings = GetStringTable();
				string	mCaption = strings["AskHeading"];
				string	mMessage = strings["AskSave"];
				DialogResult	answer = Library.MyMessageBox.Show(this, mMessage, mCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, GetFontFactor(GetFontSize()), GetLangElement());
				if (answer == DialogResult.Cancel)
					result = false;
				else if (answer == DialogResult.Yes) {
					if (DoValue())
						result = StoreSave();
					else
						result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// This also resets DataDescribe and DataOptGraph, which StoreArrayOut never saves.
		/// </summary>
		private void StoreReset() {
			DataProduct.	 Reset();
			DataDescribe.	 Reset();
			DataPerson.		 Reset();
			DataIn.				 Reset();
			DataOut.			 Reset();
			DataOptPrint.	 Reset();
      DataOptGraph.  Reset();
      DataPreview.	 Reset();
		}

		/// <summary>
		/// Builds default packets. If a default store name exists and loads, its packets replace
		/// the defaults entirely. A failed load keeps the defaults and leaves StoreName empty.
		/// </summary>
		private void StoreNew() {
			StoreName = string.Empty;
			System.Collections.ArrayList		array = new System.Collections.ArrayList();
			Library.Packet		person = new Library.Packet();
			person.Tag = "Person";
			person["AgentStateCode"] = s_list.Default;
			person["ClientSex"]      = 0;
			person["ClientAge"]      = 40;
			person["ClientStateCode"]= s_list.Default;
			array.Add(person);
			Library.Packet 		inData = new Library.Packet();
			inData.Tag = "In";
			inData["Type"]		      = 0;
			inData["Premium"]		    = 100000m;
			inData["Mode"]		      = 3;
			array.Add(inData);
			Library.Packet 		optPrint = new Library.Packet();
			optPrint.Tag = "OptPrint";
			optPrint["PageCover"]		  = 1;
			optPrint["PageLedger"]	  = 1;
			array.Add(optPrint);
			string	dName = TheStore.DefName;
			if (dName.Length > 0) {
				try {
					array = Library.FileStore.Load(TheStore.PathToStore, dName);
					// StoreName is set only after Load returns without throwing.
					StoreName = dName;
				}
				catch {
				}
			}
			// Reset comes first so that any packet missing from the array keeps its reset values.
			StoreReset();
			StoreArrayIn(array);
		}

		private void StoreLoad() {
			string path = TheStore.Select(this, Init, GetLangElement(), GetFontFactor(GetFontSize()));
			// An empty path means nothing was chosen. In that case the current quote is left
			// untouched.
			if (path.Length > 0) {
				StoreReset();
				System.Collections.ArrayList		array = TheStore.Load(this, Init, GetLangElement(), GetFontFactor(GetFontSize()), path);
				StoreArrayIn(array);
        StoreName = path;
			}
		}

		private bool StoreSave() {
			bool	result = false,
						doSave = false;
			// With a current name the save goes ahead without a prompt. Otherwise an empty name
			// from the prompt means nothing is saved, the method returns false and QuoteDirty
			// stays set.
			if (StoreName.Length > 0)
				doSave = true;
			else {
				string	saveName = TheStore.NameTag(this, Init, GetLangElement(), GetFontFactor(GetFontSize()));
				if (saveName.Length > 0) {
					StoreName = saveName;
					doSave = true;
				}
			}
			if (doSave) {
				TheStore.Save(this, Init, GetLangElement(), GetFontFactor(GetFontSize()), StoreName, StoreArrayOut());
				// QuoteDirty is cleared only after Save returns. If Save throws, the quote stays
				// dirty.
				QuoteDirty = false;
				result = true;
			}
			return result;
		}

		private bool StoreSaveAs() {
			bool	result = false;
			// This always prompts for a name, even when the quote already has one.
			string	saveName = TheStore.NameTag(this, Init, GetLangElement(), GetFontFactor(GetFontSize()));
			if (saveName.Length > 0) {
				StoreName = saveName;
				TheStore.Save(this, Init, GetLangElement(), GetFontFactor(GetFontSize()), StoreName, StoreArrayOut());
				QuoteDirty = false;
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Items that are not packets, have no tag, or have an unknown tag are skipped. Tags are
		/// matched after trimming and upper-casing, so " person " matches PERSON. If two packets
		/// share a tag, each is imported in turn.
		/// </summary>
		private void StoreArrayIn( System.Collections.ArrayList data ) {
			int		dim = data.Count;
			for (int p = 0; p < dim; ++p) {
				if (data[p] is Library.Packet) {
					Library.Packet		d_pak = (Library.Packet)data[p];
					if (d_pak.Tag != null) {
            // check for named packets
						string ndc = ((string)d_pak.Tag).Trim().ToUpper();
						switch (ndc) {
							case "PRODUCT":
								DataProduct.Import(d_pak, false);
								continue;
							case "PERSON":
								DataPerson.Import(d_pak, false);
								continue;
							case "IN":
								DataIn.Import(d_pak, false);
								continue;
							case "OUT":
								DataOut.Import(d_pak, false);
								continue;
							case "OPTPRINT":
								DataOptPrint.Import(d_pak, false);
								continue;
							case "PREVIEW":
								DataPreview.Import(d_pak);
								continue;
						}
					}
				}
			}
			// With all three agent name parts empty, as in a new store, the agent page opens
			// first.
			if (DataPerson.GetString("AgentNameFirst").Length == 0 &&
					DataPerson.GetString("AgentNameMiddle").Length == 0 &&
					DataPerson.GetString("AgentNameLast").Length == 0)
				TabMain.SelectedTab = PageAgent;
			else
				TabMain.SelectedTab = PageClient;
			PushAll();
			// QuoteDirty is cleared after PushAll, so a newly loaded quote starts clean whatever
			// the push changed.
			QuoteDirty = false;
		}

		private System.Collections.ArrayList StoreArrayOut() {
			// This order is the order in which packets are saved. DataDescribe and DataOptGraph
			// are not included.
			System.Collections.ArrayList		array = new System.Collections.ArrayList();
			array.Add(DataProduct);
			array.Add(DataPerson);
			array.Add(DataIn);
			array.Add(DataOut);
			array.Add(DataOptPrint);
			array.Add(DataPreview);
			return array;
		}

		private void PushAll() {
			// lock_push is a count, so a nested push keeps it raised until the outermost push
			// finishes.
			++lock_push;
			// TheAge is set before PushDataPerson, which reads TheAge.DOB and TheAge.AgeLast.
			if (DataPerson.TestValue("ClientDOB"))
				TheAge.Changed(DataPerson.GetDateTime("ClientDOB"));
			else
				TheAge.Changed(DataPerson.GetInt32("ClientAge"));
			TheState.Changed(TheState.GetStateItem(DropClientState, DataPerson.GetString("ClientStateCode")));
			ShowProduct();
			PushDataDescribe();
			PushDataPerson();
			PushDataProduct();
			PushDataIn();
			PushDataOptPrint();
			PushDataPreview();
			--lock_push;
		}

		private void PushDataDescribe() {
			switch (Mode) {
				case Library.ProdFormMode.Child:
          TextDescription.Text		= DataDescribe.GetString("Description");
					break;
			}
		}

		private void PullDataDescribe( bool mute ) {
			switch (Mode) {
				case Library.ProdFormMode.Child:
          DataDescribe.Reset();
          DataDescribe["Description"] = TextDescription.Text.Trim();
					break;
			}
		}

		/// <summary>
		/// Stand and Applet modes fill the edit boxes. Child mode fills only the remote summary
		/// fields. A ClientSex of 0 is male, and any other value is female.
		/// </summary>
		private void PushDataPerson() {
			switch (Mode) {
				case Library.ProdFormMode.Stand:
				case Library.ProdFormMode.Applet:
					TextAgentNameFirst.Text		= DataPerson.GetString("AgentNameFirst");
					TextAgentNameMiddle.Text	= DataPerson.GetString("AgentNameMiddle");
					TextAgentNameLast.Text		= DataPerson.GetString("AgentNameLast");
					TextAgentAgency.Text			= DataPerson.GetString("AgentAgency");
					TextAgentAddress.Text			= DataPerson.GetString("AgentAddress");
					TextAgentCity.Text				= DataPerson.GetString("AgentCity");
					DropAgentState.SelectedItem = TheState.GetStateItem(DropAgentState, DataPerson.GetString("AgentStateCode"));
					TextAgentZip.Text				  = DataPerson.GetString("AgentZip");
					TextAgentPhone.Text				= DataPerson.GetString("AgentPhone");
					TextAgentEMail.Text				= DataPerson.GetString("AgentEMail");
					TextAgentNumber.Text			= DataPerson.GetString("AgentNumber");
					TextAgentLicense.Text			= DataPerson.GetString("AgentLicense");
					TextClientNameFirst.Text	= DataPerson.GetString("ClientNameFirst");
					TextClientNameMiddle.Text	= DataPerson.GetString("ClientNameMiddle");
					TextClientNameLast.Text		= DataPerson.GetString("ClientNameLast");
					TextClientAddress.Text		= DataPerson.GetString("ClientAddress");
					TextClientCity.Text				= DataPerson.GetString("ClientCity");
					DropClientState.SelectedItem= TheState.GetStateItem(DropClientState, DataPerson.GetString("ClientStateCode"));
					TextClientZip.Text				= DataPerson.GetString("ClientZip");
					if (DataPerson.TestValue("ClientDOB")) {
						DateClientDOB.Value				= TheAge.DOB;
						TextClientAge.Text				= Library.TextForm.SetInteger(TheAge.AgeLast);
						CheckClientDOB.Checked			= true;
					}
					else {
						TextClientAge.Text				= Library.TextForm.SetInteger(TheAge.AgeLast);
						CheckClientDOB.Checked			= false;
					}
					ResolveClientDOB();
					if (DataPerson.GetInt32("ClientSex") == 0)
						RadioClientSexMale.Checked	= true;
					else
						RadioClientSexFemale.Checked	= true;
					break;
				case Library.ProdFormMode.Child:
				{
					Library.StringTable	strings = GetStringTable();
					TextRemoteName.Text			= DataPerson.GetString("ClientName");
					if (DataPerson.GetInt32("ClientSex") == 0)
						TextRemoteSex.Text		= strings["SexMale"];
					else
						TextRemoteSex.Text		= strings["SexFemale"];
					TextRemoteAge.Text			= Library.TextForm.SetInteger(TheAge.AgeLast);
					break;
				}
			}
		}

		/// <summary>
		/// Reset first, so a key that is not written, such as ClientDOB when its box is unchecked,
		/// is absent rather than stale. In Child mode DataPerson is left untouched.
		/// </summary>
		private void PullDataPerson( bool mute ) {
			switch (Mode) {
				case Library.ProdFormMode.Stand:
				case Library.ProdFormMode.Applet:
				{
					Library.StringTable	strings = GetStringTable();
					DataPerson.Reset();
          string      f_name;
          string      m_name;
          string      l_name;
          string      j_name;
          string      j_revs;
          f_name                      = TextAgentNameFirst.Text.Trim();
          m_name                      = TextAgentNameMiddle.Text.Trim();
          l_name                      = TextAgentNameLast.Text.Trim();
          // The full and reversed names are derived here and stored beside the parts.
          j_name                      = Library.PersonName.NameFull(f_name, m_name, l_name);
          j_revs                      = Library.PersonName.NameFullReverse(f_name, m_name, l_name);
					DataPerson["AgentNameFirst"]  = f_name;
					DataPerson["AgentNameMiddle"] = m_name;
					DataPerson["AgentNameLast"]   = l_name;
					DataPerson["AgentName"]       = j_name;
					DataPerson["AgentNameReverse"]= j_revs;
					DataPerson["AgentAgency"]     = TextAgentAgency.Text.Trim();
					DataPerson["AgentAddress"]    = TextAgentAddress.Text.Trim();
					DataPerson["AgentCity"]       = TextAgentCity.Text.Trim();
					Library.StateItem	aState            = (Library.StateItem)DropAgentState.SelectedItem;
					DataPerson["AgentStateCode"]  = aState.StateCode;
					DataPerson["AgentStateName"]  = aState.StateName;
					DataPerson["AgentZip"]        = TextAgentZip.Text.Trim();
					DataPerson["AgentPhone"]      = TextAgentPhone.Text.Trim();
					DataPerson["AgentEMail"]      = TextAgentEMail.Text.Trim();
					DataPerson["AgentNumber"]     = TextAgentNumber.Text.Trim();
					DataPerson["AgentLicense"]    = TextAgentLicense.Text.Trim();
          f_name                        = TextClientNameFirst.Text.Trim();
          m_name                        = TextClientNameMiddle.Text.Trim();
          l_name                        = TextClientNameLast.Text.Trim();
          j_name                        = Library.PersonName.NameFull(f_name, m_name, l_name);
          j_revs                        = Library.PersonName.NameFullReverse(f_name, m_name, l_name);
					DataPerson["ClientNameFirst"] = f_name;
					DataPerson["ClientNameMiddle"]= m_name;
					DataPerson["ClientNameLast"]  = l_name;
					DataPerson["ClientName"]      = j_name;
					DataPerson["ClientNameReverse"]= j_revs;
					DataPerson["ClientAddress"]   = TextClientAddress.Text.Trim();
					DataPerson["ClientCity"]      = TextClientCity.Text.Trim();
					Library.StateItem	cState            = (Library.StateItem)DropClientState.SelectedItem;
					DataPerson["ClientStateCode"]	 = cState.StateCode;
					DataPerson["ClientStateName"]	 = cState.StateName;
					DataPerson["ClientZip"]       = TextClientZip.Text.Trim();
					// ClientDOB is written only when checked. PushAll then uses
					// TestValue("ClientDOB") to choose between date and age.
					if (CheckClientDOB.Checked)
						DataPerson["ClientDOB"]     = DateClientDOB.Value;
					DataPerson["ClientAge"]       = Library.TextForm.GetInt32(TextClientAge.Text);
					if (RadioClientSexMale.Checked)
						DataPerson["ClientSex"]		= 0;
					else
						DataPerson["ClientSex"]		= 1;
					break;
				}
			}
		}

		private void PushDataProduct() {
			FindProduct(DataProduct.GetString("ProductIndex"));
		}

		private void PullDataProduct( bool mute ) {
			Library.StringTable	strings = GetStringTable();
			DataProduct.Reset();
			// With mute set, an empty product index is stored instead of rejected.
			if (ProdIndex.Length == 0 && !mute) {
				throw new Library.Validation(strings["ValidProduct"], DropProduct);
			}
			DataProduct["CompanyIndex"]	= CompIndex;
			DataProduct["CompanyName"]	= CompName;
			DataProduct["ProductIndex"]	= ProdIndex;
			DataProduct["ProductName"]	= ProdName;
			DataProduct["ProductClass"]	= ProdClass;
			DataProduct["ProductType"]	= ProdType;
			DataProduct["ProductApp"]	= ProdApp;
		}

		private void PushDataIn() {
			switch (Mode) {
				case Library.ProdFormMode.Child:
				{
					string	clStateCode = DataPerson.GetString("ClientStateCode");
					// In Child mode, a stored PropStateCode takes precedence over the client's
					// state.
					if (DataIn.TestValue("PropStateCode"))
						clStateCode = DataIn.GetString("PropStateCode");
					DropPropState.SelectedItem = TheState.GetStateItem(DropPropState, clStateCode);
					break;
				}
			}
			RadioSetType(DataIn.GetInt32("Type"));
			int			count, index;
			// The whole array is cleared, then only the first count entries from AgeStart are
			// filled.
			for (index = 0; index < ModalPremiums.Length; ++index)
				ModalPremiums[index] = 0;
			count = Profile.GetInt32("MultiplePremium().Maximum");
			for (index = 0; index < count; ++index)
				ModalPremiums[AgeStart + index]	  = DataIn.GetDecimal("MP", AgeStart + index);
			// Premium is added to the first year. The StoreNew defaults, with Premium 100000 and
			// no MP, give a first year of 100000.
			ModalPremiums[AgeStart] += DataIn.GetDecimal("Premium");
			ShowArrayMP();
			DropFind(DropWithType, DataIn.GetString("WithType"));
			ResolveWithType();
			for (index = AgeStart; index < AgeStop; ++index)
				ModalWithdrawals[index]	= DataIn.GetDecimal("MW", index);
			ShowArrayMW();
			DropFind(DropWithMode, DataIn.GetInt32("ModeWith"));
			int		inc_mode	= 0;
			// The income mode is taken from an explicit IncomeMode first. Otherwise a rider index
			// or code gives 1, then rider options give 1, then annuity options give 2. If none
			// apply it is 0.
			if (DataIn.TestValue("IncomeMode"))
				inc_mode	= DataIn.GetInt32("IncomeMode");
			else if (DataIn.GetInt32("LIBR")	> 0 ||
				DataIn.GetString("LIBRCode").Length > 0)
				inc_mode	= 1;
			else if (DataIn.TestArray("LIBROption"))
				inc_mode	= 1;
			else if (DataIn.TestArray("AnnOption"))
				inc_mode	= 2;
			RadioSetInc(inc_mode);
			ResolveIncRider();
			ResolveIncAnn();
			if (PanelRider.Enabled) {
				int			index_rider	= DataIn.GetInt32("LIBR");
				// LIBR counts from 1, and 0 means unset, so LIBR 3 selects item index 2. When it
				// is 0 the code is tried, and failing that the first item is selected.
				if (index_rider > 0)
					RiderItemFind(index_rider - 1);
				else {
					string	code_rider	= DataIn.GetString("LIBRCode");
					if (code_rider.Length > 0)
						RiderItemFind(code_rider);
					else
						DropRiderItem.SelectedIndex	= 0;
				}
				if (CheckRiderNow.Enabled)
					CheckRiderNow.Checked		= DataIn.GetBoolean("LIBRNow");
				RiderAgeFind(DataIn.GetInt32("LIBRAge"));
				System.Collections.ArrayList		rider_array	= RiderControl();
				// All rider radios are cleared first, so with no stored LIBROption none is
				// checked.
				foreach (System.Windows.Forms.RadioButton rider_radio in rider_array)
					rider_radio.Checked = false;
				if (DataIn.TestArray("LIBROption"))
					RadioNameTagSet(rider_array, DataIn.GetString("LIBROption", 0));
				if (GroupRiderSpouse.Enabled) {
					// A stored spouse DOB takes precedence. Without one, the date is derived from
					// the stored age.
					if (DataIn.TestValue("LIBRSpouseDOB")) {
						DateTime			dob	= DataIn.GetDateTime("LIBRSpouseDOB");
						DateSpouseDOB.Value		= dob;
						TextSpouseAge.Text		= Library.TextForm.SetInteger(Library.PersonAge.CalcAgeLast(dob));
						CheckSpouseDOB.Checked	= true;
					}
					else {
						int				age	= DataIn.GetInt32("LIBRSpouseAge");
						DateSpouseDOB.Value		= Library.PersonAge.CalcDateOfBirth(age);
						TextSpouseAge.Text		= Library.TextForm.SetInteger(age);
						CheckSpouseDOB.Checked		= false;
					}
					ResolveSpouseDOB();
				}
			}
			if (PanelAnn.Enabled) {
				AnnAgeFind(DataIn.GetInt32("ClientAnnAge"));
				System.Collections.ArrayList	ann_array = AnnControl();
				foreach (System.Windows.Forms.CheckBox ann_check in ann_array)
					ann_check.Checked = false;
				if (DataIn.TestArray("AnnOption")) {
					count	= DataIn.SizeArray("AnnOption");
					for (index = 0; index < count; ++index)
						CheckNameTagSet(ann_array, DataIn.GetString("AnnOption", index));
				}
				if (GroupAnnPeriod.Enabled)
					AnnPeriodFind(DataIn.GetInt32("AnnPeriod"));
				if (GroupAnnJoint.Enabled) {
					if (DataIn.TestValue("JointDOB")) {
						DateTime			dob	= DataIn.GetDateTime("JointDOB");
						DateJointDOB.Value		= dob;
						TextJointAge.Text			= Library.TextForm.SetInteger(Library.PersonAge.CalcAgeLast(dob));
						ResolveJointAge();
						CheckJointDOB.Checked		= true;
					}
					else {
						int			age	= DataIn.GetInt32("JointAge");
						DateJointDOB.Value		= Library.PersonAge.CalcDateOfBirth(age);
						TextJointAge.Text			= Library.TextForm.SetInteger(age);
						ResolveJointAge();
						CheckJointDOB.Checked		= false;
					}
					ResolveJointDOB();
					if (DataIn.GetInt32("JointSex") == 0)
						RadioJointSexMale.Checked		= true;
					else
						RadioJointSexFemale.Checked	= true;
					CheckJointSpouse.Checked		= DataIn.GetBoolean("JointIsSpouse");
				}
			}
		}

		/// <summary>
		/// With mute set, no validation exception is thrown, but the values are still stored.
		/// </summary>
		private void PullDataIn( bool mute ) {
			int 								count, index;
			decimal							min, max;
			Library.StateItem			pState;

			Library.StringTable		strings = GetStringTable();
			DataIn.Reset();
			DataIn["Version"]					= VNum;
			DataIn.Import(BetaRelease);
			DataIn["Debug"]						= false;
			DataIn["HomeOffice"]			= HomeOffice;
			DataIn["DateOfProposal"]	= DateTime.Today;
			pState 										= (Library.StateItem)DropPropState.SelectedItem;
			DataIn["PropStateCode"]		= pState.StateCode;
			DataIn["PropStateName"]		= pState.StateName;
			DataIn["AgeStart"]				= AgeStart;
			DataIn["AgeStop"]					= AgeStop;
			int				outlayType= RadioGetType();
			DataIn["Type"]						= outlayType;
			min												= Profile.GetDecimal("Outlay(" + IndexerType[outlayType] + ").PremMultMin");
			max												= Profile.GetDecimal("Outlay(" + IndexerType[outlayType] + ").PremMultMax");
			// A maximum of 0 from the profile is treated as 100,000,000.
			if (max == 0m)
				max = 100000000m;
			count											= Profile.GetInt32("MultiplePremium().Maximum");
			decimal		minPrem;
			for (int j = 0; j < count; ++j) {
				index 	= AgeStart + j;
				minPrem	= min;
				// Year 1 uses a fixed minimum of 10,000 in place of the profile minimum. With a
				// profile minimum of 5,000, year 1 needs at least 10,000 and later years need at
				// least 5,000.
				if (j == 0)
					minPrem = 10000m;
				// HomeOffice skips the range checks, and zero premiums are never checked.
				if (!HomeOffice) {
					if (ModalPremiums[index] > 0m) {
						if (ModalPremiums[index] < minPrem || ModalPremiums[index] > max) {
							if (!mute) {
								// Year j maps to the j-th of five boxes, so this path expects
								// count to be at most 5.
								System.Windows.Forms.Control[]	tboxes	= { TextPrem1, TextPrem2, TextPrem3, TextPrem4, TextPrem5 };
								string		wstr	= strings["ValidMultiple"];
									wstr				= wstr.Replace("$Min", Library.TextForm.SetDollar(minPrem, 2));
									wstr				= wstr.Replace("$Max", Library.TextForm.SetDollar(max,     2));
								throw new Library.Validation(wstr, tboxes[j]);
							}
						}
					}
				}
				DataIn["MP", index] = ModalPremiums[index];
			}
			// This runs after the loop, so a range error on any year is reported before a missing
			// first premium.
			if (ModalPremiums[AgeStart] == 0m && !mute) {
				string	wstr = strings["ValidInitial"];
				throw new Library.Validation(wstr, TextPrem1);
			}
			DataIn["WithType"]				= DropPull(DropWithType);
			int				inModeCode= 0;
			if (DropWithMode.SelectedItem != null)
				inModeCode = (int)((Library.ProfileItem)DropWithMode.SelectedItem).ItemData;
			DataIn["ModeWith"]				= inModeCode;
			min												= Profile.GetDecimal("Outlay(" + IndexerType[outlayType] + ").WithMin");
			max												= Profile.GetDecimal("Outlay(" + IndexerType[outlayType] + ").WithMax");
			if (max == 0m)
				max = 100000000m;
			// All 100 ages are checked and stored, not just AgeStart to AgeStop. Every error
			// points at TextWithAmount.
			for (index = 0; index < 100; ++index) {
				if (!HomeOffice) {
					if (ModalWithdrawals[index] > 0m) {
						if (ModalWithdrawals[index] < min || ModalWithdrawals[index] > max) {
							if (!mute) {
								string		wstr	= strings["ValidMW"];
													wstr	= wstr.Replace("$Min", Library.TextForm.SetDollar(min, 2));
													wstr	= wstr.Replace("$Max", Library.TextForm.SetDollar(max, 2));
								throw new Library.Validation(wstr, TextWithAmount);
							}
						}
					}
				}
				DataIn["MW", index] = ModalWithdrawals[index];
			}
			DataIn["IncomeMode"]		  = RadioGetInc();
			if (PanelRider.Enabled) {
				if (DropRiderItem.SelectedIndex != -1) {
					Library.Packet		rpak	= (Library.Packet)ListRider[DropRiderItem.SelectedIndex];
					DataIn["LIBRCode"]		  = ((Library.ProfileItem)DropRiderItem.SelectedItem).ItemData;
					bool			rnow =  false;
					int				rage =  0;
					// When the rider starts now, its age is AgeStart.
					if (CheckRiderNow.Checked) {
						rnow = true;
						rage = AgeStart;
					}
					else {
						rage	= (int)DropRiderAge.SelectedItem;
					}
					DataIn["LIBRNow"]				= rnow;
					DataIn["LIBRAge"]				= rage;
					DataIn["LIBRMode"]			  = 0;
					System.Collections.ArrayList	rider = RiderControl();
					DataIn["LIBROption", 0]	= RadioNameTagGet(rider);
					if (GroupRiderSpouse.Enabled) {
						if (CheckSpouseDOB.Checked)
							DataIn["LIBRSpouseDOB"]			= DateSpouseDOB.Value;
						DataIn["LIBRSpouseAge"]			= Library.TextForm.GetInt32(TextSpouseAge.Text);
						int				maxDelta			= 25,
										spouseAge			= DataIn.GetInt32("LIBRSpouseAge"),
										startAge			= DataIn.GetInt32("AgeStart"),
										delta;
						// The spouse must be within 25 years of the start age. A start age of 60
						// and a spouse of 34 gives 26, which is rejected.
						delta								= System.Math.Abs(startAge - spouseAge);
						if (delta > maxDelta && !mute) {
							System.Windows.Forms.Control	errCntl	= TextSpouseAge;
							if (CheckSpouseDOB.Checked)
								errCntl						= DateSpouseDOB;
							string		wstr				= strings["ValidRiderAgeSpan"];
										wstr				= wstr.Replace("$Span", Library.TextForm.SetInteger(maxDelta));
							throw new Library.Validation(wstr, errCntl);
						}
						// The spouse's age is carried forward to the rider age. A spouse of 60, a
						// start of 62 and a rider age of 65 give 63. The younger of 65 and 63 must
						// be at least 55.
						int				spouseAgeInc		= DataIn.GetInt32("LIBRSpouseAge") + (DataIn.GetInt32("LIBRAge") - DataIn.GetInt32("AgeStart"));
						DataIn["LIBRSpouseAgeInc"]		= spouseAgeInc;
						int				howOld				= System.Math.Min(rage, spouseAgeInc);
						int				minOld				= 55;
						if (howOld < minOld && !mute) {
							string		wstr				= strings["ValidRiderAgeMinimum"];
										wstr				= wstr.Replace("$Min", Library.TextForm.SetInteger(minOld));
							throw new Library.Validation(wstr, DropRiderYear);
						}
					}
				}
			}
			if (PanelAnn.Enabled) {
				DataIn["ClientAnnAge"]		= (int)DropAnnAge.SelectedItem;
				DataIn["ModePay"]					= 3;
				System.Collections.ArrayList	ann	= AnnControl();
				index	= 0;
				count	= ann.Count;
				// Checked options are stored packed from index 0, in control order.
				for (int j = 0; j < count; ++j) {
					System.Windows.Forms.CheckBox	annBox	= (System.Windows.Forms.CheckBox)ann[j];
					if (annBox.Checked) {
						DataIn["AnnOption", index++]	= (string)annBox.Tag;
					}
				}
				if (index == 0 && !mute)
          throw new Library.Validation(strings["ValidAnnOption"], RadioIncAnn);
				if (GroupAnnPeriod.Enabled)
					DataIn["AnnPeriod"]		= (int)DropAnnPeriod.SelectedItem;
				if (GroupAnnJoint.Enabled) {
					DataIn["JointName"]				= string.Empty;
					if (CheckJointDOB.Checked)
						DataIn["JointDOB"]		= DateJointDOB.Value;
					DataIn["JointAge"]				= Library.TextForm.GetInt32(TextJointAge.Text);
					if (RadioJointSexMale.Checked)
						DataIn["JointSex"]		= 0;
					else
						DataIn["JointSex"]		= 1;
					DataIn["JointIsSpouse"]		= CheckJointSpouse.Checked;
					// A joint age of 60 with 5 selected in DropAnnYear gives a JointAnnAge of 65.
					DataIn["JointAnnAge"]			= Library.TextForm.GetInt32(TextJointAge.Text)
																						+ (int)DropAnnYear.SelectedItem;
					int				clientAnnAge= DataIn.GetInt32("ClientAnnAge"),
									jointAnnAge	= DataIn.GetInt32("JointAnnAge"),
									minAge			= 45,
									maxAge			= 95;
					// For type 1 with a non-spouse joint, the minimum rises to the client's
					// annuity age minus 10. A client at 70 gives a minimum of 60.
					if (outlayType == 1 && !CheckJointSpouse.Checked)
						minAge	= System.Math.Max(minAge, clientAnnAge - 10);
					if (jointAnnAge < minAge || jointAnnAge > maxAge) {
						if (!mute) {
							System.Windows.Forms.Control		aCntl;
							aCntl			= TextJointAge;
							// The error points at the date picker when the age box is disabled.
							if (!aCntl.Enabled)
								aCntl		= DateJointDOB;
							string	wstr	= strings["ValidAnnJointAge"];
							wstr			= wstr.Replace("$Min", Library.TextForm.SetInteger(minAge));
							wstr			= wstr.Replace("$Max", Library.TextForm.SetInteger(maxAge));
							throw new Library.Validation(wstr, aCntl);
						}
					}
				}
			}
			string		wTextPremium		= string.Empty;
			count	= Profile.GetInt32("MultiplePremium().Maximum");
			// Each nonzero year adds an entry such as "... year 1", joined by ", ". Premiums in
			// years 1 and 3 give two entries labelled "year 1" and "year 3".
			for (int j = 0; j < count; ++j) {
				index 	= AgeStart + j;
				if (ModalPremiums[index] > 0m){
					if (wTextPremium.Length > 0)
						wTextPremium	+= ", ";
					wTextPremium			+= Library.TextForm.SetDollar(ModalPremiums[index], 2) + " year " + (j + 1);
				}
			}
			DataIn["TextPremium"] = wTextPremium;
		}

		private void PushDataOptPrint() {
			// A disabled box keeps its current state and is not pushed.
			if (CheckPrintCover.Enabled) {
				if (DataOptPrint.GetInt32("PageCover") == 0)
					CheckPrintCover.Checked = false;
				else
					CheckPrintCover.Checked = true;
			}
			if (CheckPrintLedger.Enabled) {
				if (DataOptPrint.GetInt32("PageLedger") == 0)
					CheckPrintLedger.Checked = false;
				else
					CheckPrintLedger.Checked = true;
			}
			if (CheckPrintGraph.Enabled) {
				if (DataOptPrint.GetInt32("PageGraph") == 0)
					CheckPrintGraph.Checked = false;
				else
					CheckPrintGraph.Checked = true;
			}
		}

		private void PullDataOptPrint( bool mute ) {
			DataOptPrint.Reset();
			if (CheckPrintCover.Checked)
				DataOptPrint["PageCover"]		= 1;
			else
				DataOptPrint["PageCover"]		= 0;
			if (CheckPrintLedger.Checked) {
				DataOptPrint["PageLedger"]	= 1;
				int		incMode						= RadioGetInc();
				// PageOption is written only with the ledger checked and income mode 1 or 2.
				// Otherwise it is absent after the reset.
				if (incMode == 1 || incMode == 2)
					DataOptPrint["PageOption"]= 1;
			}
			else
				DataOptPrint["PageLedger"]	= 0;
			if (CheckPrintGraph.Checked) {
				DataOptPrint["PageGraph"]	= 1;
				// GraphList is comma-separated and read from DataOut. A list of "1,3" copies
				// Layout1 and Layout3 from Init.
				string	gList		= DataOut.GetString("GraphList");
				if (gList.Length > 0) {
          string	[]	tList	= gList.Split(',');
          foreach (string num in tList) {
            DataOptPrint["Layout" + num]  = Init.GetString("Layout" + num);
          }
				}
			}
			else
				DataOptPrint["PageGraph"]	= 0;
		}
	}
}
