/*
 * Keeps the form's controls consistent with one another and runs the calculation requests. The
 * Resolve methods enable or disable groups according to radio and check box states. When a group
 * turns off they clear its inputs, and only when it turns on do they prefill it from DataPerson.
 * The Fill methods rebuild drop-down lists while keeping the current selection where it still
 * exists, and the matching Find methods choose that selection or a fallback. DoProduct, DoFind and
 * DoValue validate form data into DataPerson and DataIn, call the calculator through a service or
 * a locally invoked object, and copy results from DataOut back into the form.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace FormMPDA {
public partial class FormMPDA : Library.ProdForm {

  /// <summary>
  /// Enables the spouse group only while RadioRiderOpt1 is checked. Turning it off clears the date,
  /// age and check box. Turning it on prefills from DataPerson: SpouseDOB first, then SpouseAge,
  /// then the client's age last. If the group was already enabled, nothing is prefilled, so
  /// repeated calls keep what the user typed.
  /// </summary>
  private void ResolveRiderSpouse(){
    bool enable= false;
    if(RadioRiderOpt1.Checked){
      enable= true;
    }
    // True only when the enabled state actually changes; this is what limits prefilling to the
    // moment the group is switched on.
    bool new_enable= false;
    if(GroupRiderSpouse.Enabled != enable){
      new_enable= true;
    }
    GroupRiderSpouse.Enabled= enable;
    if(!enable){
      CheckSpouseDOB.Checked= false;
      DateSpouseDOB.Value= DateTime.Today;
      TextSpouseAge.Text= "";
    }else if(new_enable){
      if(DataPerson.TestValue("SpouseDOB")){
        DateTime dt= DataPerson.GetDateTime("SpouseDOB");
        DateSpouseDOB.Value= dt;
        // The age box is derived from the stored date, so the two agree when the date is known.
        TextSpouseAge.Text= Library.TextForm.SetInteger(Library.PersonAge.CalcAgeLast(dt));
        CheckSpouseDOB.Checked= true;
      }else{
        // Without a spouse date or age, the client's own age last is the starting value, and a
        // birth date is back-calculated from it.
        int age= TheAge.AgeLast;
        if(DataPerson.TestValue("SpouseAge")){
          age= DataPerson.GetInt32("SpouseAge");
        }
        DateSpouseDOB.Value= Library.PersonAge.CalcDateOfBirth(age);
        TextSpouseAge.Text= Library.TextForm.SetInteger(age);
        CheckSpouseDOB.Checked= false;
      }
    }
    // Always runs last, so the enabled state of the date and age inputs follows the check box that
    // was just set.
    ResolveSpouseDOB();
  }

  /// <summary>
  /// The check box decides which input is live: checked makes the date picker editable, unchecked
  /// makes the age text editable. Exactly one of the two is enabled, and Mute is set whenever the
  /// picker is disabled.
  /// </summary>
  private void ResolveSpouseDOB(){
    bool defined;
    bool undefined;
    if(CheckSpouseDOB.Checked){
      defined= true;
      undefined= false;
    }else{
      defined= false;
      undefined= true;
    }
    DateSpouseDOB.Enabled= defined;
    TextSpouseAge.Enabled= undefined;
    if(!defined){
      DateSpouseDOB.Mute= true;
    }else{
      DateSpouseDOB.Mute= false;
    }
  }

  /// <summary>
  /// Ages are refilled before the options are resolved, because ResolveAnnOption reads the selected
  /// contract age from DropAnnAge. The period and joint groups are resolved afterwards in both
  /// branches, since they follow the option check boxes.
  /// </summary>
  private void ResolveAnnItem(){
    if(PanelAnn.Enabled){
      AnnAgeFill();
      ResolveAnnOption();
    }else{
      DropAnnAge.Items.Clear();
      DropAnnYear.Items.Clear();
      AnnClear(AnnControl());
    }
    ResolveAnnPeriod();
    ResolveAnnJoint();
  }

  /// <summary>
  /// Enables each option check box whose tag is listed in the first ListAnn packet's Option array,
  /// comparing tags without regard to case. An empty array makes every option active. Age limits
  /// are then applied to the selected contract age, which is 0 when nothing is selected, and that
  /// fails every age-limited option. Any box that ends up inactive is unchecked as well as
  /// disabled.
  /// </summary>
  private void ResolveAnnOption(){
    Library.Packet p= (Library.Packet) ListAnn[0];
    int type= RadioGetType();
    int contract_age= 0;
    if(DropAnnAge.SelectedItem != null){
      contract_age= (int) DropAnnAge.SelectedItem;
    }
    // Fetch the active annuity option.
    string[] active_option= (string[]) p["Option"];
    ArrayList option_lst= AnnControl();
    int option_ct= option_lst.Count;
    // Inspect each annuity option check box.
    for(int i= 0; i < option_ct; i++){
      CheckBox c= (CheckBox) option_lst[i];
      bool is_active= false;
      if(active_option.Length == 0){
        is_active= true;
      }else{
        // Look for the check box tag in the active option array.
        for(int k= 0; k < active_option.Length; k++){
          if(String.Compare((string) c.Tag, active_option[k], true) == 0){
            is_active= true;
            break;
          }
        }
      }
      // Validate the selection wrt type and contract age.
      if(is_active){
        switch((string) c.Tag){
          case "Period":
          break;
          case "OptionD":{
            int min= 45;
            int max= 95;
            if(contract_age < min || contract_age > max){
              is_active= false;
            }
          }
          break;
          case "LifeOnly":{
            int min= 10;
            int max= 95;
            if(contract_age < min || contract_age > max){
              is_active= false;
            }
          }
          break;
          case "LifeWith5":{
            int min= 10;
            int max= 95;
            if(contract_age < min || contract_age > max){
              is_active= false;
            }
          }
          break;
          case "LifeWith10":{
            int min= 10;
            int max= 95;
            if(type == 1){
              max= 90;
            }
            if(contract_age < min || contract_age > max){
              is_active= false;
            }
          }
          break;
          case "LifeWith15":{
            int min= 10;
            int max= 95;
            if(type == 1){
              max= 83;
            }
            if(contract_age < min || contract_age > max){
              is_active= false;
            }
          }
          break;
          case "LifeWith20":{
            int min= 10;
            int max= 95;
            if(type == 1){
              max= 77;
            }
            if(contract_age < min || contract_age > max){
              is_active= false;
            }
          }
          break;
          case "Joint50":{
            int min= 45;
            int max= 95;
            if(contract_age < min || contract_age > max){
              is_active= false;
            }
          }
          break;
          case "Joint100":{
            int min= 45;
            int max= 95;
            if(contract_age < min || contract_age > max){
              is_active= false;
            }
          }
          break;
        }
      }
      if(is_active){
        c.Enabled= true;
      }else{
        c.Checked= false;
        c.Enabled= false;
      }
    }
  }

  /// <summary>
  /// The period group is live only while CheckAnnOpt0 is checked; otherwise the period list is
  /// emptied.
  /// </summary>
  private void ResolveAnnPeriod(){
    bool enable= false;
    if(CheckAnnOpt0.Checked) {
      enable= true;
    }
    GroupAnnPeriod.Enabled= enable;
    if(!enable){
      DropAnnPeriod.Items.Clear();
    }else{
      AnnPeriodFill();
    }
  }

  /// <summary>
  /// Works like ResolveRiderSpouse for the joint group, which is live while CheckAnnOpt7 or
  /// CheckAnnOpt8 is checked. On the switch to enabled it also chooses a joint sex and ticks
  /// CheckJointSpouse.
  /// </summary>
  private void ResolveAnnJoint(){
    bool enable= false;
    if(CheckAnnOpt7.Checked || CheckAnnOpt8.Checked){
      enable= true;
    }
    bool new_enable= false;
    if(GroupAnnJoint.Enabled != enable){
      new_enable= true;
    }
    GroupAnnJoint.Enabled= enable;
    if(!enable){
      CheckJointDOB.Checked= false;
      DateJointDOB.Value= DateTime.Today;
      TextJointAge.Text= "";
      LabelJointAnnAge.Text= "";
      RadioJointSexMale.Checked= false;
      RadioJointSexFemale.Checked= false;
      CheckJointSpouse.Checked= false;
    }else if(new_enable){
      // Spouse DOB or Age.
      if(DataPerson.TestValue("SpouseDOB")){
        DateTime dt= DataPerson.GetDateTime("SpouseDOB");
        DateJointDOB.Value= dt;
        TextJointAge.Text= Library.TextForm.SetInteger(Library.PersonAge.CalcAgeLast(dt));
        // GroupAnnJoint is already enabled at this point, so ResolveJointAge updates the
        // settlement-age label rather than skipping it.
        ResolveJointAge();
        CheckJointDOB.Checked= true;
      }else{
        int age= TheAge.AgeLast;
        if(DataPerson.TestValue("SpouseAge")){
          age= DataPerson.GetInt32("SpouseAge");
        }
        DateJointDOB.Value= Library.PersonAge.CalcDateOfBirth(age);
        TextJointAge.Text= Library.TextForm.SetInteger(age);
        ResolveJointAge();
        CheckJointDOB.Checked= false;
      }
      // Sex.
      int sex= 0;
      if(RadioClientSexMale.Checked){
        sex= 1;
      }
      if(DataPerson.TestValue("SpouseSex")){
        sex= DataPerson.GetInt32("SpouseSex");
      }
      if(sex == 0){
        RadioJointSexMale.Checked= true;
      }else{
        RadioJointSexFemale.Checked= true;
      }
      CheckJointSpouse.Checked= true;
    }
    ResolveJointDOB();
  }

  private void ResolveJointDOB(){
    bool defined;
    bool undefined;
    if(CheckJointDOB.Checked){
      defined= true;
      undefined= false;
    }else{
      defined= false;
      undefined= true;
    }
    DateJointDOB.Enabled= defined;
    TextJointAge.Enabled= undefined;
    if(!defined){
      DateJointDOB.Mute= true;
    }else{
      DateJointDOB.Mute= false;
    }
  }

  /// <summary>
  /// Settlement age is the joint age plus the selected DropAnnYear entry; for example, 60 plus year
  /// 5 shows "(Settlement Age 65)". DropAnnYear must have a selection, because its item is cast
  /// straight to int.
  /// </summary>
  private void ResolveJointAge(){
    if(GroupAnnJoint.Enabled){
      int age= Library.TextForm.GetInt32(TextJointAge.Text) + (int) DropAnnYear.SelectedItem;
      LabelJointAnnAge.Text= "(Settlement Age " + age.ToString() + ")";
    }
  }

  /// <summary>
  /// Returns the ItemData of the selected ProfileItem, or null when nothing is selected.
  /// </summary>
  private object DropPull(ComboBox drop){
    object d= null;
    if(drop.SelectedItem != null){
      d= ((Library.ProfileItem) drop.SelectedItem).ItemData;
    }
    return d;
  }

  /// <summary>
  /// Does nothing on a disabled or empty drop. Otherwise it selects the first item whose ItemData
  /// equals d, and falls back to index 0 when d is null or not found.
  /// </summary>
  private void DropFind(ComboBox drop, object d){
    if(drop.Enabled){
      int ct= drop.Items.Count;
      if(ct > 0){
        int find= 0;
        if(d != null){
          for(int i= 0; i < ct; i++){
            object item_data= ((Library.ProfileItem) drop.Items[i]).ItemData;
            if(item_data.Equals(d)){
              find= i;
              break;
            }
          }
        }
        drop.SelectedIndex= find;
      }
    }
  }

  /// <summary>
  /// Rebuilds a payment-mode list from the Profile flags under the given prefix, with codes 0
  /// annual, 1 semiannual, 2 quarterly and 3 monthly. For example, prefix "X" reads "X.Root", then
  /// "X.Annually" and so on. If the root is missing or no flag equals 1, the list holds annual
  /// alone. The previous code is reselected where it is still offered.
  /// </summary>
  private void DropFillMode(ComboBox drop, string prefix){
    object d= null;
    if(drop.SelectedItem != null){
      d= ((Library.ProfileItem) drop.SelectedItem).ItemData;
    }
    drop.Items.Clear();
    Library.StringTable t= GetStringTable();
    prefix= prefix + ".";
    if(Profile.Exists(prefix + "Root")){
      if(Profile.GetInt32(prefix + "Annually") == 1){
        drop.Items.Add(new Library.ProfileItem(t["ModeAnnually"], 0));
      }
      if(Profile.GetInt32(prefix + "Semiannually") == 1){
        drop.Items.Add(new Library.ProfileItem(t["ModeSemiannually"], 1));
      }
      if(Profile.GetInt32(prefix + "Quarterly") == 1){
        drop.Items.Add(new Library.ProfileItem(t["ModeQuarterly"], 2));
      }
      if(Profile.GetInt32(prefix + "Monthly") == 1){
        drop.Items.Add(new Library.ProfileItem(t["ModeMonthly"], 3));
      }
    }
    // Default.
    if(drop.Items.Count == 0){
      drop.Items.Add(new Library.ProfileItem(t["ModeAnnually"], 0));
    }
    // Search for profile value; DropFind selects only in an enabled drop.
    drop.Enabled= true;
    DropFind(drop, d);
    // Enable.
    if(drop.Items.Count == 1){
      drop.Enabled= false;
    }else{
      drop.Enabled= true;
    }
  }

  /// <summary>
  /// Rebuilds the withdrawal-type list with Amount, Interest and Free, and adds RMD only while type
  /// 1 is checked. The earlier choice is restored before ResolveWithType runs, so that method sees
  /// the final selection.
  /// </summary>
  private void DropFillWithType(ComboBox drop){
    object d= DropPull(drop);
    drop.Items.Clear();
    Library.StringTable t= GetStringTable();
    drop.Items.Add(new Library.ProfileItem(t["WithTypeAmount"], "Amount"));
    drop.Items.Add(new Library.ProfileItem(t["WithTypeInterest"], "Interest"));
    drop.Items.Add(new Library.ProfileItem(t["WithTypeFree"], "Free"));
    if(RadioGetType() == 1){
      drop.Items.Add(new Library.ProfileItem(t["WithTypeRMD"], "RMD"));
    }
    DropFind(drop, d);
    ResolveWithType();
  }

  /// <summary>
  /// Returns 1 when RadioType1 is checked and 0 in every other case.
  /// </summary>
  private int RadioGetType(){
    int t= 0;
    if(RadioType1.Checked){
      t= 1;
    }
    return t;
  }

  /// <summary>
  /// Builds a bit mask of which type radios are enabled. If only one is enabled, it is forced on
  /// whatever the argument. If both are, the argument decides: 1 picks RadioType1 and any other
  /// value picks RadioType0. If neither is, nothing changes.
  /// </summary>
  private void RadioSetType(int type){
    int mode= 0;
    if(RadioType0.Enabled){
      mode |= 0x0001;
    }
    if(RadioType1.Enabled){
      mode |= 0x0002;
    }
    switch(mode){
      default: {
      }
      break;
      // Force 0.
      case 0x0001: {
        RadioType0.Checked= true;
      }
      break;
      // Force 1.
      case 0x0002: {
        RadioType1.Checked= true;
      }
      break;
      // Use type argument.
      case 0x0003: {
        switch(type){
          default: {
            RadioType0.Checked= true;
          }
          break;
          case 1: {
            RadioType1.Checked= true;
          }
          break;
        }
      }
      break;
    }
  }

  /// <summary>
  /// Returns 0, 1 or 2 for the checked income radio and -1 when none is checked. If several were
  /// checked, the later test wins.
  /// </summary>
  private int RadioGetInc(){
    int t= -1;
    if(RadioIncNone.Checked){
      t= 0;
    }
    if(RadioIncRider.Checked){
      t= 1;
    }
    if(RadioIncAnn.Checked){
      t= 2;
    }
    return t;
  }

  /// <summary>
  /// Unknown modes, and requests for a disabled radio, fall back to RadioIncNone, so a disabled
  /// choice is never checked here.
  /// </summary>
  private void RadioSetInc(int mode){
    switch(mode){
      default: {
        RadioIncNone.Checked= true;
      }
      break;
      case 0:{
        RadioIncNone.Checked= true;
      }
      break;
      case 1:{
        if(RadioIncRider.Enabled){
          RadioIncRider.Checked= true;
        }else{
          RadioIncNone.Checked= true;
        }
      }
      break;
      case 2:{
        if(RadioIncAnn.Enabled){
          RadioIncAnn.Checked= true;
        }else{
          RadioIncNone.Checked= true;
        }
      }
      break;
    }
  }

  /// <summary>
  /// An index outside the list's range is replaced by 0, the first rider.
  /// </summary>
  private void RiderItemFind(int i){
    int find_min= 0;
    int find_max= DropRiderItem.Items.Count - 1;
    if(i < find_min || i > find_max){
      i= 0;
    }
    DropRiderItem.SelectedIndex= i;
  }

  private void RiderItemFind(string code){
    DropFind(DropRiderItem, code);
  }

  /// <summary>
  /// Remembers the selected rider code, rebuilds the list from ListRider as Name and Code pairs,
  /// then reselects by code. A code that is gone, or an empty one, lands on the first rider.
  /// </summary>
  private void RiderItemFill(){
    string r= string.Empty;
    if(DropRiderItem.SelectedIndex !=  - 1){
      r= (string) ((Library.ProfileItem)
       DropRiderItem.SelectedItem).ItemData;
    }
    DropRiderItem.Items.Clear();
    int rider_ct= ListRider.Count;
    for(int i= 0; i < rider_ct; i++){
      Library.Packet p= (Library.Packet) ListRider[i];
      DropRiderItem.Items.Add(new Library.ProfileItem(
       p.GetString("Name"), p.GetString("Code")));
    }
    RiderItemFind(r);
  }

  /// <summary>
  /// Picks the item equal to rider_age. Failing that, it picks the last item equal to 65 or 85, and
  /// failing that the last item. In an ascending list holding both, 85 wins because it comes later;
  /// for a list of 70 to 80 with no match, the last item is chosen.
  /// </summary>
  private void RiderAgeFind(int rider_age){
    int find= -1;
    int ct= DropRiderAge.Items.Count;
    for(int i= 0; i < ct; i++){
      int age= (int) DropRiderAge.Items[i];
      if(age == rider_age){
        find= i;
        break;
      }
      if(age == 65){
        find= i;
      }else if(age == 85){
        find= i;
      }
    }
    if(find == -1){
      DropRiderAge.SelectedIndex= ct - 1;
    }else{
      DropRiderAge.SelectedIndex= find;
    }
  }

  /// <summary>
  /// The default age is AgeStart + 10, capped at AgeTo and raised to at least AgeFrom; for example,
  /// from 50, to 85 and AgeStart 60 give 70. A current selection overrides this default. The lists
  /// cover AgeFrom up to AgeTo - 1, and each year entry is the age minus AgeStart.
  /// </summary>
  private void RiderAgeFill(Library.Packet p){
    int from= p.GetInt32("AgeFrom");
    int to= p.GetInt32("AgeTo");
    int r= Math.Max(from, Math.Min(to, AgeStart + 10));
    if(DropRiderAge.SelectedIndex != -1){
      r= (int) DropRiderAge.SelectedItem;
    }
    DropRiderAge.Items.Clear();
    DropRiderYear.Items.Clear();
    for(int i= from; i < to; i++){
      DropRiderAge.Items.Add(i);
      DropRiderYear.Items.Add(i - AgeStart);
    }
    RiderAgeFind(r);
  }

  /// <summary>
  /// Uses the same fallback order as RiderAgeFind: an exact match, then the 65 or 85 entry, then
  /// the last item.
  /// </summary>
  private void AnnAgeFind(int ann_age){
    int find= -1;
    int ct= DropAnnAge.Items.Count;
    for(int i= 0; i < ct; i++){
      int age= (int) DropAnnAge.Items[i];
      if(age == ann_age){
        find= i;
        break;
      }
      if(age == 65){
        find= i;
      }else if(age == 85){
        find= i;
      }
    }
    if(find == -1){
      DropAnnAge.SelectedIndex= ct - 1;
    }else{
      DropAnnAge.SelectedIndex= find;
    }
  }

  /// <summary>
  /// Fills the ages AgeStart + 1 through AgeStop together with years 1 through AgeStop - AgeStart.
  /// For example, AgeStart 60 and AgeStop 100 give ages 61 to 100 and years 1 to 40. The default r
  /// equals AgeStop, so the last age is preselected unless something was selected before.
  /// </summary>
  private void AnnAgeFill(){
    // This is the age of the 1st annuity payment - 1.
    int from= AgeStart;
    int to= AgeStop;
    int r= to;
    if(DropAnnAge.SelectedIndex != -1){
      r= (int) DropAnnAge.SelectedItem;
    }
    DropAnnAge.Items.Clear();
    DropAnnYear.Items.Clear();
    for(int i= from; i < to; i++){
      // This is the age at which the 1st annuity payment is made.
      DropAnnAge.Items.Add(i + 1);
      DropAnnYear.Items.Add(i - AgeStart + 1);
    }
    AnnAgeFind(r);
  }

  /// <summary>
  /// Acts only while the period group is enabled. It selects the matching period, or the first
  /// entry if none matches.
  /// </summary>
  private void AnnPeriodFind(int period){
    if(GroupAnnPeriod.Enabled){
      int ct= DropAnnPeriod.Items.Count;
      if(ct > 0){
        int find= 0;
        for(int i= 0; i < ct; i++){
          if((int) DropAnnPeriod.Items[i] == period){
            find= i;
            break;
          }
        }
        DropAnnPeriod.SelectedIndex= find;
      }
    }
  }

  /// <summary>
  /// Offers periods 7 through 20 inclusive and keeps the current one; with no prior selection, 20
  /// is chosen.
  /// </summary>
  private void AnnPeriodFill(){
    int from= 7;
    int to= 20;
    int r= to;
    if(DropAnnPeriod.SelectedIndex != -1){
      r= (int) DropAnnPeriod.SelectedItem;
    }
    DropAnnPeriod.Items.Clear();
    for(int i= from; i <= to; i++){
      DropAnnPeriod.Items.Add(i);
    }
    AnnPeriodFind(r);
  }

  /// <summary>
  /// Solves for a premium or withdrawal amount at the ages flagged in find_age, which is read for
  /// indexes 0 to 99. A validation failure switches to the offending tab, focuses its control,
  /// shows the message and stops before any calculation. The product is validated first through
  /// DoProduct.
  /// </summary>
  private void DoFind(int find_type, int find_basis, int targ_type, int targ_age,
   decimal targ_amount, bool[] find_age){
    if(DoProduct()){
      QuoteDirty= true;
      Application.DoEvents();
      bool cancel= false;
      try{
        PullDataDescribe(false);
        PullDataPerson(false);
        PullDataIn(false);
      }catch(Library.Validation e){
        cancel= true;
        TabMain.SelectedTab= e.FormTab;
        e.FormControl.Focus();
        string heading= GetStringTable()["ValidHeading"];
        Library.MyMessageBox.Show(this, e.Message, heading,
         MessageBoxButtons.OK, MessageBoxIcon.Exclamation, GetFontFactor(GetFontSize()),
         GetLangElement());
      }
      if(!cancel){
        // Find type. 0 none, 1 premium, 2 withdrawal.
        DataIn["FindType"]= find_type;
        // Find basis. 0 net, 1 gross.
        DataIn["FindBasis"]= find_basis;
        // Target type. 0 premium, 1 withdrawal.
        DataIn["TargType"]= targ_type;
        // Target age.
        DataIn["TargAge"]= targ_age - 1;
        // Target amount.
        DataIn["TargAmount"]= targ_amount;
        // Reset the find age, immediately.
        switch(find_type){
          case 1:{
            for(int i= 0; i < 100; i++){
              if(find_age[i]){
                DataIn["MP", i]= -1;
              }
            }
          }
          break;
          case 2:{
            for(int i= 0; i < 100; i++){
              if(find_age[i]){
                DataIn["MW", i]= -1;
              }
            }
          }
          break;
          default:{
          }
          break;
        }
        // Request calculation.
        Cursor= Cursors.WaitCursor;
        if(p_mode == Library.ProxyMode.Service){
          Library.ProdCalcLoad.Service(
           this, p_setup, ServiceURL, ServiceTimeout, ServiceGate, ServiceKey, ProdIndex, DataPerson, DataIn, DataOut, "Find");
        }else{
          Library.ProdCalcLoad.Invoke(RPath,
           Profile.GetString("ObjCalc"), Profile, DataPerson, DataIn, DataOut, "Find");
        }
        // Resolve the result.
        Library.StringTable t= GetStringTable();
        decimal find_amount= 0m;
        int type= RadioGetType();
        switch(find_type){
          // Amount {premium}.
          case 1: {
            // Decode.
            for(int i= 0; i < 100; i++){
              if(find_age[i]){
                find_amount= DataOut.GetDecimal("MP", i);
                break;
              }
            }
            // Sanity.
            if(find_amount == 0m){
              string heading= t["FindHeading"];
              string message= t["FindPremNone"];
              Library.MyMessageBox.Show(this, message,
               heading, MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
               GetFontFactor(GetFontSize()), GetLangElement());
            }else{
              decimal mult_min= Profile.GetDecimal("Outlay(" + IndexerType[type] + ").PremMultMin");
              decimal mult_max= Profile.GetDecimal("Outlay(" + IndexerType[type] + ").PremMultMax");
              // A maximum of 0 means no limit and becomes 100,000,000. Example: a solved 50 with a
              // minimum of 100 warns and is raised to 100.
              if(mult_max == 0m){
                mult_max= 100000000m;
              }
              if(find_amount  < mult_min){
                string heading= t["FindHeading"];
                string message= t["FindPremMin"];
                Library.MyMessageBox.Show(this, message,
                 heading, MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                 GetFontFactor(GetFontSize()), GetLangElement());
                find_amount= mult_min;
              }
              if(find_amount  > mult_max){
                string heading= t["FindHeading"];
                string message= t["FindPremMax"];
                Library.MyMessageBox.Show(this, message,
                 heading, MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                 GetFontFactor(GetFontSize()), GetLangElement());
                find_amount= mult_max;
              }
            }
            // Set.
            for(int i= 0; i < 100; i++){
              if(find_age[i]){
                ModalPremiums[i]= find_amount;
              }
            }
            // Show.
            ShowArrayMP();
          }
          break;

          // Amount {withdrawal or income}.
          case 2: {
            // Decode.
            for(int i= 0; i < 100; i++){
              if(find_age[i]){
                find_amount= DataOut.GetDecimal("MW", i);
                break;
              }
            }
            // Sanity.
            if(find_amount == 0m){
              string heading= t["FindHeading"];
              string message= t["FindWithNone"];
              Library.MyMessageBox.Show(this, message,
               heading, MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
               GetFontFactor(GetFontSize()), GetLangElement());
            }else{
              decimal mult_min= Profile.GetDecimal("Outlay(" + IndexerType[type] + ").WithMin");
              decimal mult_max= Profile.GetDecimal("Outlay(" + IndexerType[type] + ").WithMax");
              if(mult_max == 0m){
                mult_max= 100000000m;
              }
              if(find_amount  < mult_min){
                string heading= t["FindHeading"];
                string message= t["FindWithMin"];
                Library.MyMessageBox.Show(this, message,
                 heading, MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                 GetFontFactor(GetFontSize()), GetLangElement());
                find_amount= mult_min;
              }
              if(find_amount  > mult_max){
                string heading= t["FindHeading"];
                string message= t["FindWithMax"];
                Library.MyMessageBox.Show(this, message,
                 heading, MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                 GetFontFactor(GetFontSize()), GetLangElement());
                find_amount= mult_max;
              }
            }
            // Set.
            for(int i= 0; i < 100; i++){
              if(find_age[i]){
                ModalWithdrawals[i]= find_amount;
              }
            }
            // Show.
            ShowArrayMW();
          }
          break;
        }
        // General.
        NoValue();
        Cursor= null;
      }
    }
  }

  /// <summary>
  /// Product data is pulled only while ValidProduct is false. Success caches true, so later calls
  /// return at once. A validation failure shows the message and returns false.
  /// </summary>
  private bool DoProduct(){
    if(!ValidProduct){
      Application.DoEvents();
      try{
        PullDataProduct(false);
        ValidProduct= true;
      }catch(Library.Validation e){
        TabMain.SelectedTab= e.FormTab;
        e.FormControl.Focus();
        string heading= GetStringTable()["ValidHeading"];
        Library.MyMessageBox.Show(this, e.Message, heading,
         MessageBoxButtons.OK, MessageBoxIcon.Exclamation, GetFontFactor(GetFontSize()),
         GetLangElement());
      }
    }
    return ValidProduct;
  }

  /// <summary>
  /// Runs the Values calculation only when results are not already valid and the product validates,
  /// then marks them valid. On a validation failure it returns false, as with DoFind.
  /// </summary>
  private bool DoValue(){
    if(!ValidValue && DoProduct()){
      QuoteDirty= true;
      Application.DoEvents();
      bool cancel= false;
      try{
        PullDataDescribe(false);
        PullDataPerson(false);
        PullDataIn(false);
      }catch(Library.Validation e){
        cancel= true;
        TabMain.SelectedTab= e.FormTab;
        e.FormControl.Focus();
        string heading= GetStringTable()["ValidHeading"];
        Library.MyMessageBox.Show(this, e.Message, heading,
         MessageBoxButtons.OK, MessageBoxIcon.Exclamation, GetFontFactor(GetFontSize()),
         GetLangElement());
      }
      if(!cancel){
        Cursor= Cursors.WaitCursor;
        if(p_mode == Library.ProxyMode.Service){
          Library.ProdCalcLoad.Service(
           this, p_setup, ServiceURL, ServiceTimeout, ServiceGate, ServiceKey, ProdIndex, DataPerson, DataIn, DataOut, "Values");
        }else{
          Library.ProdCalcLoad.Invoke(RPath,
           Profile.GetString("ObjCalc"), Profile, DataPerson, DataIn, DataOut, "Values");
        }
        ValidValue= true;
        // Extract graph names from a delimited string
        // into an array.
        string[] gra_array= new string[0];
        string gra_string= DataOut.GetString("GraphList");
        if(gra_string.Length > 0){
          gra_array= gra_string.Split(new Char[]{','});
        }
        // Fill the graph list with available graphs.
        GraphList.Clear();
        foreach(string gra in gra_array){
          Library.Graph g;
          g= new Library.Graph();
          GraphInvoke(g, gra);
          GraphList.Add(g);
        }
        // Fill the radio button list with available names.
        RadioNameTagList(ControlGraph(), gra_array);
        Cursor= null;
      }
    }
    return ValidValue;
  }

}

}
