/*
 * Handles the main form's menu commands, tab switches and the input controls on the agent, client,
 * outlay, rider, graph, printout, web and preview pages. Most input handlers call NoValue after
 * any edit. Some also run a Resolve method, or copy their selection into a linked drop: agent
 * state into client state, client state into proposal state, and rider or annuity age and year
 * into each other. Premium and withdrawal entries are stored by age in ModalPremiums and
 * ModalWithdrawals, starting at AgeStart, and the find dialogs turn marked ages into a mask for
 * DoFind. Summary, graph and preview pages are rebuilt when their tab is chosen, or at once when a
 * setting changes while they are visible. Printing and PDF export refuse to run unless TheCanvas
 * holds at least one page.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Library;

namespace FormMPDA
  {
  //============================================================================
  public partial class FormMPDA : ProdForm
    {
    // ****************************** FORM EVENTS ******************************
    //
    // ************************* MAIN MENU BAR EVENTS **************************
    //
    //========================================================================
    private void FormMPDA_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
      {
      // caption and message are filled from the string table in whichever branch of the lock
      // toggle runs; fmi and xe are used only on the unlock path.
      String caption,message;
      FormUnlock fmi;
      XmlElement xe;

      // Process key
      Keys KeyCode = e.KeyCode;
      // Only F1 is examined, and only together with Ctrl does it do anything; every other key is
      // left for normal processing.
      switch (KeyCode)
        {
        case Keys.F1:

          // Check Control State
          if (e.Control)
            {
            // Before the lock toggles, the tab is moved by Mode: Stand and Applet show PageClient,
            // Child shows PageDescription, and any other mode leaves the current tab.
            switch (this.Mode)
              {
              case ProdFormMode.Stand:
              case ProdFormMode.Applet:

                // Set Tab
                this.TabMain.SelectedTab = this.PageClient;
                break;

              case ProdFormMode.Child:

                // Set Tab
                this.TabMain.SelectedTab = this.PageDescription;
                break;
              }
            // NoValue runs before the lock flips, the same call the input handlers make after any
            // edit.
            this.NoValue();

            // Get Strings
            StringTable st = GetStringTable();

            // Resolve Mode
            if (this.HomeOffice)
              {
              // Set Lock
              this.HomeOffice = false;

              // Format Messagebox
              caption = st["HomeHeading"];
              // Locking needs no password: HomeOffice has already been set false and the user is
              // only told.
              message = st["HomeLocked"];

              // Display Message
              MyMessageBox.Show(this,message,caption,MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation,GetFontFactor(GetFontSize()),
                GetLangElement());
              }
            else
              {
              // Unlocking asks for UnlockPass through FormUnlock; the font factor is passed so the
              // dialog matches the current font size.
              fmi = new FormUnlock(GetFontFactor(GetFontSize()),UnlockPass);

              // Set Language Resource File
              xe = GetLangElement();
              // With no language element the dialog keeps its built-in text, a pattern repeated
              // for every dialog in this class.
              if (xe != null)
                LangManager.PullControl(xe,fmi);
              // Only an OK result sets HomeOffice true; any other result leaves it false and shows
              // no message.
              if (fmi.ShowDialog(this) == DialogResult.OK)
                {
                // Set Lock
                this.HomeOffice = true;

                // Format Messagebox
                caption = st["HomeHeading"];
                message = st["HomeUnlocked"];

                // Display Message
                MyMessageBox.Show(this,message,caption,MessageBoxButtons.OK,
                  MessageBoxIcon.Exclamation,GetFontFactor(GetFontSize()),
                  GetLangElement());
                }
              }
            // Marked handled only for Ctrl+F1, so plain F1 still reaches normal key processing.
            e.Handled = true;
            }
          break;
        }
      }
    //========================================================================
    private void MainFileNew_Click(object sender, System.EventArgs e)
      {
      // Resolve Store
      if (StoreResolve())
        {
        // Runs only when StoreResolve returns true, and the store is reset before StoreNew builds
        // the new one.
        this.StoreReset();
        this.StoreNew();
        }
      }
    //========================================================================
    private void MainFileOpen_Click(object sender, System.EventArgs e)
      {
      // Resolve Store
      if (StoreResolve())
        this.StoreLoad();
      }
    //========================================================================
    private void MainFileSave_Click(object sender, System.EventArgs e)
      {
      // Resolve Store
      if (DoOutput())
        StoreSave();
      }
    //========================================================================
    private void MainFileSaveAs_Click(object sender, System.EventArgs e)
      {
      // Resolve Store
      if (DoOutput())
        StoreSaveAs();
      }
    //========================================================================
    private void MainFileBackup_Click(object sender, System.EventArgs e)
      {
      // Backup and Restore both get the form, the Init settings, the language element and the font
      // factor; neither calls NoValue or refreshes a page here.
      TheStore.Backup(this,Init,GetLangElement(),GetFontFactor(GetFontSize()));
      }
    //========================
    private void MainFileRestore_Click(object sender, System.EventArgs e)
      {
      TheStore.Restore(this,Init,GetLangElement(),GetFontFactor(GetFontSize()));
      }
    //========================================================================
    private void MainFileUpdate_Click(object sender, System.EventArgs e)
      {
      // A BetaType of "Upgrade", compared ignoring case, blocks updating: the MessBeta note is
      // shown and the method returns before AppUpdate is asked.
      StringTable st;
      String caption,message;

      // Resolve Mode
      if (String.Compare(BetaRelease.GetString("BetaType"),"Upgrade",
        true) == 0)
        {
        // Get Strings
        st = GetStringTable();

        // Format
        caption = st["MessHeading"];
        message = st["MessBeta"];

        // Show information
        MyMessageBox.Show(this,message,caption,MessageBoxButtons.OK,
          MessageBoxIcon.Asterisk,GetFontFactor(GetFontSize()),
          GetLangElement());
        // When the user answers Yes to UpdateAsk below, the form's result becomes Ignore, which
        // differs from the Cancel that MainFileExit_Click sets.
        return;
        }

      // Do Update
      if (AppUpdate.UpdateAsk(this,GetLangElement(),GetFontFactor(
        GetFontSize()),p_setup,false) == DialogResult.Yes)
        // Exit program with Ignore Code
        this.DialogResult = DialogResult.Ignore;
      }
    //========================================================================
    private void MainFileExit_Click(object sender, System.EventArgs e)
      {
      // Close With Cancel
      this.DialogResult = DialogResult.Cancel;
      }
    //========================================================================
    private void MainViewSizeSmallest_Click(object sender, System.EventArgs e)
      {
      // Process
      FontSizeChange(0);
      }
    //========================
    private void MainViewSmall_Click(object sender, System.EventArgs e)
      {
      // Process
      FontSizeChange(1);
      }
    //========================
    private void MainViewMedium_Click(object sender, System.EventArgs e)
      {
      // Process
      FontSizeChange(2);
      }
    //========================
    private void MainViewLarge_Click(object sender, System.EventArgs e)
      {
      // Process
      FontSizeChange(3);
      }
    //========================
    private void MainViewLargest_Click(object sender, System.EventArgs e)
      {
      // Process
      FontSizeChange(4);
      }
    //========================================================================
    private void MainHelpContents_Click(object sender, System.EventArgs e)
      {
      // Process
      ShowHelpFile(String.Empty);
      }
    //========================
    private void MainHelpTutorial_Click(object sender, System.EventArgs e)
      {
      // Process
      ShowTutorial();
      }
    //========================
    private void MainHelpAbout_Click(object sender, System.EventArgs e)
      {
      // Show Dialog
      FormAbout fma = new FormAbout(GetFontFactor(GetFontSize()),RName,
        UpdateNext,CompanyLink);
      // The About dialog gets the font factor, RName, UpdateNext and CompanyLink from this form.
      XmlElement xe = GetLangElement();
      if (xe != null)
        LangManager.PullControl(xe,fma);
      // Appended after PullControl, so the product name follows the localized caption text.
      fma.Text = fma.Text + " " + NameProduct;
      fma.ShowDialog(this);
      }

    // ************************** TAB EVENT HANDLERS ***************************
    //
    //========================================================================
    private void TabMain_SelectedIndexChanged(object sender, System.EventArgs e)
      {
      // Ignored until the window handle exists, so no page rebuild runs while the form is still
      // being built.
      if (!IsHandleCreated)
        return;
      // DoEvents lets queued messages, such as the repaint of the newly chosen tab, run before a
      // possibly long page update.
      Application.DoEvents();

      // Dispatch is by the page control's Name, so renaming a tab page stops its refresh.
      // PageProduct and PageOutlay share DoProduct, and pages not listed, such as PageClient, do
      // nothing.
      switch (TabMain.SelectedTab.Name)
        {
        case "PageProduct":
        case "PageOutlay":

          // Update Product Screen
          DoProduct();
          break;
        case "PageSummary":

          // Update Summary Screen
          DoSummary();
          break;
        case "PageGraph":

          // Update Graph Screen
          DoGraphShow();
          break;
        case "PagePreview":

          // Update Preview Screen
          DoPreview();
          break;
        }
      }
    //========================
    private void TabMain_SizeChanged(object sender, System.EventArgs e)
      {
      // The same handle guard as the tab switch; once past it, only the visible page is
      // invalidated.
      if (!IsHandleCreated)
        return;

      // Redraw
      TabMain.SelectedTab.Invalidate();
      }

    // ************************* AGENT EVENT HANDLERS **************************
    //
    //========================
    private void TextAgentNameFirst_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    /// <summary>
    /// Each agent text field only calls NoValue; nothing is checked or copied here.
    /// </summary>
    private void TextAgentNameMiddle_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    private void TextAgentNameLast_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    private void TextAgentAgency_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    private void TextAgentAddress_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    private void TextAgentCity_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void DropAgentState_SelectedIndexChanged(object sender, System.EventArgs e)
      {
      // Change Client State
      NoValue();
      // The index is copied into DropClientState, whose own handler then copies it into
      // DropPropState, so one agent change can run three handlers. All three drops need items in
      // the same order, and an index past a target's item count throws.
      DropClientState.SelectedIndex = DropAgentState.SelectedIndex;

      // Display User Message
      if (this.lock_push == 0)
        {
        // Get String Table
        StringTable st = GetStringTable();

        // Format
        String caption = st["NoteHeading"];
        // The NoteState message appears only while lock_push is zero, so code that sets this drop
        // with lock_push nonzero changes the state without a popup.
        String message = st["NoteState"];

        // Show information
        MyMessageBox.Show(this,message,caption,MessageBoxButtons.OK,
          MessageBoxIcon.Asterisk,GetFontFactor(GetFontSize()),
          GetLangElement());
        }
      }
    //========================
    private void TextAgentZip_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    private void TextAgentPhone_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    private void TextAgentEMail_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    private void TextAgentNumber_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    private void TextAgentLicense_TextChanged(object sender, System.EventArgs e)
      {NoValue();}

    // ************************* CLIENT EVENT HANDLERS *************************
    //
    //========================
    private void TextClientNameFirst_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    private void TextClientNameMiddle_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    private void TextClientNameLast_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    private void TextClientAddress_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    private void TextClientCity_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void DropClientState_SelectedIndexChanged(object sender, System.EventArgs e)
      {
      // Change Proposal State
      NoValue();
      // The proposal state follows the client state by index, and
      // DropPropState_SelectedIndexChanged then decides whether EventNewState must run.
      DropPropState.SelectedIndex = DropClientState.SelectedIndex;
      }
    //========================
    private void TextClientZip_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void CheckClientDOB_CheckedChanged(object sender, System.EventArgs e)
      {
      // NoValue runs first, then ResolveClientDOB reacts to the new check state.
      NoValue();
      this.ResolveClientDOB();
      }
    //========================
    private void DateClientDOB_ValueChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void DateClientDOB_Leave(object sender, System.EventArgs e)
      {
      // Resolve Age Change
      if (TheAge.Changed(DateClientDOB.Value))
        {
        // The age box is rewritten from AgeLast only when TheAge.Changed reports a different date.
        // That write raises TextClientAge_TextChanged, and therefore NoValue, before EventNewAge
        // runs.
        TextClientAge.Text = TextForm.SetInteger(TheAge.AgeLast);
        EventNewAge();
        }
      }
    //========================
    private void TextClientAge_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void TextClientAge_Leave(object sender, System.EventArgs e)
      {
      // Redisplay Formatted age
      TextClientAge.Text = TextForm.SetInteger(TextForm.GetInt32(
        TextClientAge.Text));

      // Resolve Age Change
      if (TheAge.Changed(TextForm.GetInt32(TextClientAge.Text)))
        EventNewAge();
      }
    //========================
    private void RadioClientSexMale_CheckedChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void RadioClientSexFemale_CheckedChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void DropPropState_SelectedIndexChanged(object sender, System.EventArgs e)
      {
      // Resolve New State
      NoValue();
      // EventNewState runs only when TheState.Changed reports a different StateItem; every item in
      // DropPropState must be a StateItem or the cast throws.
      if (TheState.Changed((StateItem)this.DropPropState.SelectedItem))
        EventNewState();
      }

    // ********************* DESCRIPTION EVENT HANDLERS ************************
    //
    //========================
    private void TextDescription_TextChanged(object sender, System.EventArgs e)
      {NoValue();}

    // *************************** OUTLAY OPTIONS ******************************
    //
    //========================================================================
    private void DropProduct_SelectedIndexChanged(object sender, System.EventArgs e)
      {
      // Finds the Profile record whose Index matches the chosen product, leaves Profile.Root on
      // it, and then lets ProductSetup read from there.
      String id;
      String[] names;
      int i,imax;

      // Resolve Product
      id = ((ProductItem)this.DropProduct.SelectedItem).ProdIndex;
      // Root is cleared before ListRecord is called with an empty name; the loop below then sets
      // Root to each listed name in turn.
      this.Profile.Root = String.Empty;
      names = this.Profile.ListRecord(String.Empty);
      for (i=0,imax=names.Length; i<imax; i++)
        {
        // The loop stops at the first record whose Index equals the product's ProdIndex, ignoring
        // case. With names A, B and C and a match on B, Root stays "B". With no match, Root is
        // left on the last name listed, or empty if none were listed, and ProductSetup still runs.
        this.Profile.Root = names[i];
        if (String.Compare(this.Profile.GetString("Index"),id,true) == 0)
          break;
        }
      // ProductSetup runs with Root already positioned, so it must come after the search loop.
      this.ProductSetup();
      }
    //========================
    private void GridProduct_FontChanged(object sender, System.EventArgs e)
      {
      // Changed Font
      DrawProduct();
      }

    // ****************** OUTLAY MULTIPLE PREMIUMS EVENT HANDLERS ******************
    //
    //========================
    private void RadioType0_CheckedChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void RadioType1_CheckedChanged(object sender, System.EventArgs e)
      {
      NoValue();
      // Only RadioType1 refills DropWithType; RadioType0 just calls NoValue.
      this.DropFillWithType(this.DropWithType);
      }
    //========================
    private void TextPrem1_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void TextPrem1_Leave(object sender, System.EventArgs e)
      {
      // Negative entries are clamped to zero. The five premium boxes map to
      // ModalPremiums[AgeStart] through [AgeStart+4]; with AgeStart 45, TextPrem3 writes index 47.
      // The box is not rewritten here, because ShowArrayMP redisplays the array.
      Decimal amount = Math.Max(0,TextForm.GetDecimal(this.TextPrem1.Text));
      this.ModalPremiums[AgeStart+00] = amount;
      ShowArrayMP();
      }
    //========================
    private void TextPrem2_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void TextPrem2_Leave(object sender, System.EventArgs e)
      {
      // Second box, stored at AgeStart+1 with the same zero clamp.
      Decimal amount = Math.Max(0,TextForm.GetDecimal(this.TextPrem2.Text));
      this.ModalPremiums[AgeStart+01] = amount;
      ShowArrayMP();
      }
    //========================
    private void TextPrem3_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void TextPrem3_Leave(object sender, System.EventArgs e)
      {
      // Third box, stored at AgeStart+2.
      Decimal amount = Math.Max(0,TextForm.GetDecimal(this.TextPrem3.Text));
      this.ModalPremiums[AgeStart+02] = amount;
      ShowArrayMP();
      }
    //========================
    private void TextPrem4_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void TextPrem4_Leave(object sender, System.EventArgs e)
      {
      // Fourth box, stored at AgeStart+3.
      Decimal amount = Math.Max(0,TextForm.GetDecimal(this.TextPrem4.Text));
      this.ModalPremiums[AgeStart+03] = amount;
      ShowArrayMP();
      }
    //========================
    private void TextPrem5_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void TextPrem5_Leave(object sender, System.EventArgs e)
      {
      // Fifth box, stored at AgeStart+4. No NoValue is needed on Leave because
      // TextPrem5_TextChanged already called it during typing.
      Decimal amount = Math.Max(0,TextForm.GetDecimal(this.TextPrem5.Text));
      this.ModalPremiums[AgeStart+04] = amount;
      ShowArrayMP();
      }
    //========================================================================
    private void PushFindPrem_Click(object sender, System.EventArgs e)
      {
      // Opens the find dialog over the premium ages, loads the current premiums, and on OK passes
      // the chosen basis, target age, amount and marked ages to DoFind.
      int i;

      // Get String Table
      StringTable st = GetStringTable();

      // Set Premium Outlay
      FormFindOutlay fbm = new FormFindOutlay(GetFontFactor(GetFontSize()),
        AgeStart,this.AgeStop);

      // Set Language Resource File
      XmlElement xe = GetLangElement();
      if (xe != null)
        LangManager.PullControl(xe,fbm);
      fbm.Text = st["FindMPCaption"];
      // The dialog's Init settings hang off this form's Init as parent.
      fbm.Init.Parent = Init;

      // Load Defaults
      int age_start = AgeStart;
      // The premium range ends at AgeStart plus the profile's MultiplePremium maximum, exclusive.
      // With AgeStart 45 and a maximum of 5, age_stop is 50, so ages 45 to 49 are loaded.
      int age_stop = AgeStart+this.Profile.GetInt32("MultiplePremium().Maximum");
      // The dialog's own age_stop is given the exclusive value, while Reset below gets age_stop
      // minus one.
      fbm.age_stop = age_stop;
      // Reset takes its last age inclusive, as the withdrawal callers below pass it.
      fbm.Reset(age_start,age_stop-1);
      ArrayList driver = new ArrayList();
      // The single driver line pairs the FindKey label with -1; after the dialog closes, the age
      // loop reads any cell below zero as a marked age.
      driver.Add(st["FindKey"] + "\t-1");
      fbm.Add(st["ViewMPAmount"],1,2,0,Decimal.MaxValue,driver);
      for (i=AgeStart; i<age_stop; i++)
        fbm[0,i] = this.ModalPremiums[i];

      // Show Form
      if (fbm.ShowDialog(this) == DialogResult.OK)
        {
        // Prepare Find Mode Structure
        int basis = fbm.Basis;
        int age = fbm.TargetAge;
        Decimal amount = fbm.TargetAmount;
        // gmask has 100 slots indexed directly by age, so every age in the loop must be under 100
        // or the assignment throws.
        bool[] gmask = new bool[100];
        for (i=AgeStart; i<AgeStop; i++)
          {
          // Only cells that hold a negative value after the dialog are flagged; zero and positive
          // premiums stay unflagged.
          if (fbm[0,i] < 0)
            gmask[i] = true;
          }

        // Execute Find Mode
        this.DoFind(1,basis,0,age,amount,gmask);
        }
      }

    // ********************* OUTLAY WITH MULTIPLE EVENT HANDLERS *********************
    //
    //========================
    private void DropWithType_SelectedIndexChanged(object sender, System.EventArgs e)
      {
      // Change Select Type
      this.ResolveWithType();
      }
    //========================
    private void TextWithAmount_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void TextWithAmount_Leave(object sender, System.EventArgs e)
      {
      // Writes the one clamped amount into every age from AgeStart to AgeStop-1, replacing any
      // per-age values set through PushViewWith_Click. With AgeStart 60 and AgeStop 100, that is
      // 40 entries.
      Decimal amount = Math.Max(0,TextForm.GetDecimal(this.TextWithAmount.Text));
      for (int age=AgeStart; age<AgeStop; age++)
        ModalWithdrawals[age] = amount;
      ShowArrayMW();
      }
    //========================
    private void DropWithMode_SelectedIndexChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================================================================
    private void PushViewWith_Click(object sender, System.EventArgs e)
      {
      int age;

      // Create Driver List
      StringTable st = GetStringTable();
      ArrayList driver = new ArrayList();
      // The switch is case-sensitive on the text of the chosen withdrawal type. "Interest" and
      // "Free" each add a $0.00 line with code 0 and a labeled line with code -1; any other type
      // leaves the driver list empty.
      switch (Convert.ToString(DropPull(DropWithType)))
        {
        case "Interest":

          // Interest Type
          driver.Add("$0.00" + "\t0");
          driver.Add(st["WithTypeInterest"] + "\t-1");
          break;

        case "Free":

          // Free Withdrawal Type
          driver.Add("$0.00" + "\t0");
          driver.Add(st["WithTypeFree"] + "\t-1");
          break;
        }

      // Set Withdrawal Outlay
      FormViewOutlay fvo = new FormViewOutlay(GetFontFactor(GetFontSize()));

      // Set Language Resource File
      XmlElement xe = GetLangElement();
      if (xe != null)
        LangManager.PullControl(xe,fvo);
      fvo.Text = st["ViewMWCaption"];
      fvo.Init.Parent = Init;

      // Load Defaults
      int age_start = AgeStart;
      // Reset takes its last age inclusive, so AgeStop is reduced by one.
      int age_stop = AgeStop-1;
      fvo.Reset(age_start,age_stop);
      fvo.Add(st["ViewMWAmount"],1,2,0,Decimal.MaxValue,driver);
      // Loads the current withdrawals for every age into column 0 of the dialog grid.
      for (age=AgeStart; age<AgeStop; age++)
        fvo[0,age] = ModalWithdrawals[age];

      // Show Form
      if (fvo.ShowDialog(this) == DialogResult.OK)
        {
        // Only an OK result calls NoValue and copies the grid back; a cancel leaves
        // ModalWithdrawals untouched.
        NoValue();
        for (age=AgeStart; age<AgeStop; age++)
          ModalWithdrawals[age] = fvo[0,age];
        ShowArrayMW();
        }
      }
    //========================================================================
    private void PushFindWith_Click(object sender, System.EventArgs e)
      {
      // Works like PushFindPrem_Click, but over the full withdrawal range AgeStart to AgeStop-1
      // and with find mode 2.
      int i;

      // Get String Table
      StringTable st = GetStringTable();

      // Set Withdrawal Outlay
      FormFindOutlay fbm = new FormFindOutlay(GetFontFactor(GetFontSize()),
        AgeStart,this.AgeStop);

      // Set Language Resource File
      XmlElement xe = GetLangElement();
      if (xe != null)
        LangManager.PullControl(xe,fbm);
      fbm.Text = st["FindMWCaption"];
      fbm.Init.Parent = Init;

      // Load Defaults
      int age_start = AgeStart;
      int age_stop = AgeStop-1;
      // Reset receives the inclusive last age, AgeStop-1.
      fbm.Reset(age_start,age_stop);
      ArrayList driver = new ArrayList();
      driver.Add(st["FindKey"]+"\t-1");
      fbm.Add(st["ViewMWAmount"],1,2,0,Decimal.MaxValue,driver);
      for (i=AgeStart; i<AgeStop; i++)
        fbm[0,i] = this.ModalWithdrawals[i];

      // Show Form
      if (fbm.ShowDialog(this) == DialogResult.OK)
        {
        // Prepare Find Mode Structure
        int basis = fbm.Basis;
        int age = fbm.TargetAge;
        Decimal amount = fbm.TargetAmount;
        // The same 100-slot, age-indexed mask as the premium find; cells left negative mark their
        // age.
        bool[] gmask = new bool[100];
        for (i=AgeStart; i<AgeStop; i++)
          {
          if (fbm[0,i] < 0)
            gmask[i] = true;
          }

        // Execute Find Mode
        this.DoFind(2,basis,0,age,amount,gmask);
        }
      }

    // ************************** OUTLAY RIDER EVENTS **************************
    //
    //========
    private void RadioIncNone_CheckedChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========
    private void RadioIncRider_CheckedChanged(object sender, System.EventArgs e)
      {
      // CheckedChanged fires both when this radio gains and when it loses its check, so
      // ResolveIncRider runs on either change, before NoValue.
      ResolveIncRider();
      NoValue();
      }
    //========
    private void RadioIncAnn_CheckedChanged(object sender, System.EventArgs e)
      {
      // Like the rider radio, this fires on check and on uncheck, and ResolveIncAnn runs before
      // NoValue.
      ResolveIncAnn();
      NoValue();
      }
    //========================
    private void DropRiderItem_SelectedIndexChanged(object sender, System.EventArgs e)
      {ResolveRiderItem();  NoValue();}
    //========================
    private void CheckRiderNow_CheckedChanged(object sender, System.EventArgs e)
      {
      // An index of -1 means no rider is chosen; the guard keeps ListRider from being indexed with
      // -1. ListRider entries must line up with DropRiderItem's items.
      if (DropRiderItem.SelectedIndex != -1)
        {
        Packet current = (Packet)this.ListRider[DropRiderItem.SelectedIndex];
        this.ResolveRiderNow(current);
        }
      NoValue();
      }
    //========================
    private void DropRiderAge_SelectedIndexChanged(object sender, System.EventArgs e)
      {DropRiderYear.SelectedIndex=DropRiderAge.SelectedIndex; NoValue();}
    //========================
    private void DropRiderYear_SelectedIndexChanged(object sender, System.EventArgs e)
      {DropRiderAge.SelectedIndex=DropRiderYear.SelectedIndex;}
    //========================
    private void RadioRiderOpt0_CheckedChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void RadioRiderOpt1_CheckedChanged(object sender, System.EventArgs e)
      {
      // Only option 1 runs ResolveRiderSpouse; options 0 and 2 just call NoValue.
      this.ResolveRiderSpouse();
      NoValue();
      }
    //========================
    private void RadioRiderOpt2_CheckedChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void CheckSpouseDOB_CheckedChanged(object sender, System.EventArgs e)
      {
      // NoValue runs first, then ResolveSpouseDOB reacts to the new check state.
      NoValue();
      this.ResolveSpouseDOB();
      }
    //========================
    private void DateSpouseDOB_ValueChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void DateSpouseDOB_Leave(object sender, System.EventArgs e)
      {
      // Change Age to match Date
      DateTime dob = DateSpouseDOB.Value;
      // The spouse age is derived from the date through PersonAge.CalcAgeLast and written only
      // when the text differs.
      int age = PersonAge.CalcAgeLast(dob);
      String text = TextForm.SetInteger(age);
      if (TextSpouseAge.Text != text)
        TextSpouseAge.Text = text;
      }
    //========================
    private void TextSpouseAge_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void TextSpouseAge_Leave(object sender, System.EventArgs e)
      {
      // Change DOB to match Age
      int age = TextForm.GetInt32(TextSpouseAge.Text);
      // The age is turned back into a date by CalcDateOfBirth, and the age text is reformatted.
      // Both controls are written only when their values differ; a date change raises
      // DateSpouseDOB_ValueChanged and so NoValue.
      DateTime dob = PersonAge.CalcDateOfBirth(age);
      String text = TextForm.SetInteger(age);
      if (TextSpouseAge.Text != text)
        TextSpouseAge.Text = text;
      if (DateSpouseDOB.Value != dob)
        DateSpouseDOB.Value = dob;
      }
    //========================
    private void DropAnnAge_SelectedIndexChanged(object sender, System.EventArgs e)
      {
      // The year drop mirrors the age drop by index, so both need the same number of items. A year
      // change reaches this handler by setting DropAnnAge, so ResolveAnnOption and ResolveJointAge
      // run for a change in either drop.
      DropAnnYear.SelectedIndex=DropAnnAge.SelectedIndex;
      this.ResolveAnnOption();
      this.ResolveJointAge();
      NoValue();
      }
    //========================
    private void DropAnnYear_SelectedIndexChanged(object sender, System.EventArgs e)
      {DropAnnAge.SelectedIndex=DropAnnYear.SelectedIndex;}
    //========================
    private void CheckAnnOpt0_CheckedChanged(object sender, System.EventArgs e)
      {
      // Option 0 also runs ResolveAnnPeriod; options 1 through 6 only call NoValue.
      this.ResolveAnnPeriod();
      NoValue();
      }
    //========================
    private void CheckAnnOpt1_CheckedChanged(object sender, System.EventArgs e)
      {
      NoValue();
      }
    //========================
    private void CheckAnnOpt2_CheckedChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void CheckAnnOpt3_CheckedChanged(object sender, System.EventArgs e)
      {
      NoValue();
      }
    //========================
    private void CheckAnnOpt4_CheckedChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void CheckAnnOpt5_CheckedChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void CheckAnnOpt6_CheckedChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void CheckAnnOpt7_CheckedChanged(object sender, System.EventArgs e)
      {
      // Options 7 and 8 both run ResolveAnnJoint before NoValue.
      this.ResolveAnnJoint();
      NoValue();
      }
    //========================
    private void CheckAnnOpt8_CheckedChanged(object sender, System.EventArgs e)
      {
      this.ResolveAnnJoint();
      NoValue();
      }
    //========================
    private void DropAnnPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
      {
      NoValue();
      }
    //========================
    private void CheckJointDOB_CheckedChanged(object sender, System.EventArgs e)
      {
      // NoValue runs first, then ResolveJointDOB reacts to the new check state.
      NoValue();
      this.ResolveJointDOB();
      }
    //========================
    private void DateJointDOB_ValueChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void DateJointDOB_Leave(object sender, System.EventArgs e)
      {
      // Change Age to match Date
      DateTime dob = DateJointDOB.Value;
      // Unlike the spouse date, a changed joint age also runs ResolveJointAge, and only when the
      // age text actually changes.
      int age = PersonAge.CalcAgeLast(dob);
      String text = TextForm.SetInteger(age);
      if (TextJointAge.Text != text)
        {
        TextJointAge.Text = text;
        ResolveJointAge();
        }
      }
    //========================
    private void TextJointAge_TextChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void TextJointAge_Leave(object sender, System.EventArgs e)
      {
      // Change DOB to match Age
      int age = TextForm.GetInt32(TextJointAge.Text);
      DateTime dob = PersonAge.CalcDateOfBirth(age);
      String text = TextForm.SetInteger(age);
      if (TextJointAge.Text != text)
        TextJointAge.Text = text;
      // ResolveJointAge runs on every leave of the age box and before the date is updated; the
      // date write then raises DateJointDOB_ValueChanged.
      this.ResolveJointAge();
      if (DateJointDOB.Value != dob)
        DateJointDOB.Value = dob;
      }
    //========================
    private void RadioJointSexMale_CheckedChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void RadioJointSexFemale_CheckedChanged(object sender, System.EventArgs e)
      {NoValue();}
    //========================
    private void CheckJointSpouse_CheckedChanged(object sender, System.EventArgs e)
      {
      NoValue();
      }

    // *********************** PROJECTION EVENT HANDLERS ***********************
    //
    //========================
    private void GridSummary_FontChanged(object sender, System.EventArgs e)
      {
      // The summary is always marked stale, but it is rebuilt now only if the grid is visible;
      // otherwise the next PageSummary tab switch rebuilds it.
      NoSummary();
      if (GridSummary.Visible)
        DoSummary();
      }
    //========================
    private void RadioGraph0_CheckedChanged(object sender, System.EventArgs e)
      {
      // The Checked test keeps the radio losing its check from rebuilding too, so one switch
      // between graph types causes one rebuild.
      if (RadioGraph0.Checked)
        {
        NoGraphMake();
        if (PreviewGraph.Visible)
          DoGraphShow();
        }
      }
    //========================
    private void RadioGraph1_CheckedChanged(object sender, System.EventArgs e)
      {
      if (RadioGraph1.Checked)
        {
        NoGraphMake();
        if (PreviewGraph.Visible)
          DoGraphShow();
        }
      }
    //========================
    private void RadioGraph2_CheckedChanged(object sender, System.EventArgs e)
      {
      if (RadioGraph2.Checked)
        {
        NoGraphMake();
        if (PreviewGraph.Visible)
          DoGraphShow();
        }
      }

    // ************************ PRINTOUT EVENT HANDLERS ************************
    //
    //========================
    private void CheckPrintCover_CheckedChanged(object sender, System.EventArgs e)
      {
      // Any printout checkbox change calls NoOutput, and the preview is redrawn now only if it is
      // visible; otherwise choosing PagePreview redraws it.
      NoOutput();
      if (PreviewPrint.Visible)
        DoPreview();
      }
    //========================
    private void CheckPrintLedger_CheckedChanged(object sender, System.EventArgs e)
      {
      NoOutput();
      if (PreviewPrint.Visible)
        DoPreview();
      }
    //========================
    private void CheckPrintGraph_CheckedChanged(object sender, System.EventArgs e)
      {
      NoOutput();
      if (PreviewPrint.Visible)
        DoPreview();
      }
    //========================================================================
    private void PushPrint_Click(object sender, System.EventArgs e)
      {
      String caption,message;

      // Check Canvas
      StringTable st = GetStringTable();
      // Printing needs at least one page in TheCanvas; with zero pages the ErrOutput message shows
      // and nothing else happens.
      if (this.TheCanvas.PageTotal == 0)
        {
        caption = st["ErrHeading"];
        message = st["ErrOutput"];
        MyMessageBox.Show(this,message,caption,MessageBoxButtons.OK,
          MessageBoxIcon.Exclamation,GetFontFactor(GetFontSize()),
          GetLangElement());
        return;
        }

      // Select Printer
      FormPrinter fpm = new FormPrinter(GetFontFactor(
        GetFontSize()));

      // Set Language Resource File
      XmlElement xe = GetLangElement();
      if (xe != null)
        LangManager.PullControl(xe,fpm);
      fpm.Init.Parent = Init;

      // Check Form and Show Dialog
      if (fpm.CanOpen(this) && (fpm.ShowDialog(this) == DialogResult.OK))
        {
        // Print With New Printer Setting
        this.Cursor = Cursors.WaitCursor;
        try
          {
          // A new Canvas is set up for the chosen printer and the preview pages are imported into
          // it, so TheCanvas keeps its own setup.
          Canvas can = new Canvas();
          can.Reset(fpm.Printer);
          // A true Status() is treated as failure and thrown to the catch below, which shows
          // ErrPrint.
          if (can.Status())
            throw new Exception("Status Error");
          can.Import(this.TheCanvas);
          can.Print(st["OutputTitle"],this,GetLangElement());
          // The print canvas is reset after printing, and every exception in this block ends in
          // the ErrPrint message.
          can.Reset();
          }
        catch
          {
          // Format
          caption = st["ErrHeading"];
          // Because the catch takes every exception, the cursor reset below is reached after a
          // failure too.
          message = st["ErrPrint"];

          // Show information
          MyMessageBox.Show(this,message,caption,MessageBoxButtons.OK,
            MessageBoxIcon.Exclamation,GetFontFactor(GetFontSize()),
            GetLangElement());
          }
        // Restore Cursor
        this.Cursor = null;
        }
      }
    //========================================================================
    private void PushExportPDF_Click(object sender, System.EventArgs e)
      {
      String caption,message;

      // Check Canvas
      StringTable st = GetStringTable();
      // Exporting needs the same nonzero page count as printing.
      if (this.TheCanvas.PageTotal == 0)
        {
        caption = st["ErrHeading"];
        message = st["ErrOutput"];
        MyMessageBox.Show(this,message,caption,MessageBoxButtons.OK,
          MessageBoxIcon.Exclamation,GetFontFactor(GetFontSize()),
          GetLangElement());
        return;
        }

      // Resolve SaveFileDialog
      SaveFileDialog sfd = new SaveFileDialog();
      sfd.Filter = "Adobe PDF Files (*.PDF)|*.PDF";
      // The dialog starts from the last exported file name kept in Init under ExportPDF.
      sfd.FileName = Init.GetString("ExportPDF");
      sfd.RestoreDirectory = true;
      // The chosen name is saved to Init before the export starts, so it becomes the next default
      // even if the export fails.
      if (sfd.ShowDialog(this) == DialogResult.OK)
        {
        // Update File Name
        Init.TokenSet("ExportPDF",sfd.FileName);

        // Let windows Update
        Application.DoEvents();

        // Export With Wait Cursor
        this.Cursor = Cursors.WaitCursor;
        try
          {
          // Export
          this.TheCanvas.ExportToPDF(sfd.FileName);
          }
        catch
          {
          // Format
          caption = st["ErrHeading"];
          // Any export failure shows ErrExport, and the cursor is then restored.
          message = st["ErrExport"];

          // Show information
          MyMessageBox.Show(this,message,caption,MessageBoxButtons.OK,
            MessageBoxIcon.Exclamation,GetFontFactor(GetFontSize()),
            GetLangElement());
          }
        // Restore Cursor
        this.Cursor = null;
        }
      }

    // ************************** WEB EVENT HANDLERS ***************************
    //
    //========================================================================
    private void PushUrl_Click(object sender, System.EventArgs e)
      {
      // Get Strings
      StringTable st = GetStringTable();
      String caption = this.PushUrl.Text;
      // The browser starts only after a Yes. UrlSubstitute fills ProdUrl's variables, and the
      // result is wrapped in quotes as a single argument to IExplore.exe.
      String text = st["MessUrl"] + "\r\n\r\n" + st["AskContinue"];

      // Ask Permission to open the browser
      if (MyMessageBox.Show(this,text,caption,MessageBoxButtons.YesNo,
        MessageBoxIcon.Question,GetFontFactor(GetFontSize()),
        GetLangElement()) == DialogResult.Yes)
        {
        // Substitute variables into URL
        String url = UrlSubstitute(ProdUrl);

        // Execute Browser
        System.Diagnostics.Process.Start("IExplore.exe", "\"" + url + "\"");
        }
      }

    // ********************** PREVIEW EVENT HANDLERS ***************************
    //
    //========================================================================
    private void PreviewPrint_SizeChanged(object sender, System.EventArgs e)
      {
      // Nothing happens while the form is minimized; a hidden preview is cleared through NoPreview
      // instead of being redrawn.
      if (WindowState != FormWindowState.Minimized)
        {
        // Resolve Visibility
        if (this.PreviewPrint.Visible)
          {
          // Adjust Drawing Resolution
          int resolution = PreviewPrint.PixelPerInch(
            (Decimal)this.TheCanvas.PageMaxWidth / 1440M);

          // Redraw All Canvas Pages
          if (this.TheCanvas.DrawResolution != resolution)
            {
            // The resolution comes from the widest page in twips divided by 1440, which gives
            // inches. For example, 12240 twips is 8.5 inches, fitted by PixelPerInch. Pages are
            // redrawn only when that resolution changes.
            this.TheCanvas.DrawResolution = resolution;
            int max = this.TheCanvas.PageTotal;
            // Preview slots are zero-based while Canvas.Draw takes one-based page numbers, so slot
            // i holds page i+1.
            for (int i=0; i<max; i++)
              PreviewPrint[i] = this.TheCanvas.Draw(i+1);
            }
          }
        else
          {
          // Clear Preview
          NoPreview();
          }
        }
      }
    }
  }
