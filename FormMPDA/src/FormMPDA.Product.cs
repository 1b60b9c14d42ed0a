/*
 * Moves preview data, a signature canvas and a set of graphs, between the form and the DataPreview
 * packet by way of temp files, and drives the product pages of the form. ShowProduct filters
 * Profile records by date, state and age into DropProduct, DrawProduct shows their rates in
 * GridProduct, and FindProduct restores the selection. ProductSetup and ProductClear load or reset
 * the chosen product: premium panels, withdrawal choices, then the rider and annuity income lists.
 * The form state is shared through Profile.Root, the age-indexed ModalPremiums and
 * ModalWithdrawals arrays, and AgeStart, AgeStop and AgeExpire. Small helpers check, enable and
 * select radio and check boxes by matching their string Tag.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using Library;

namespace FormMPDA
{
  public partial class FormMPDA : ProdForm
  {
    /* ---------------------------------------------------------
       PushDataPreview
     * --------------------------------------------------------- */
    private void PushDataPreview()
    {
      // Only Stand and Applet modes load the preview; any other mode leaves the canvas and graph list
      // untouched.
      switch( Mode )
      {
        // Stand and Applet share one branch, so both modes read the same Canvas and Graphs values.
        case ProdFormMode.Stand :
        case ProdFormMode.Applet :
          /* ---------------------------------------
             DESCRIPTION:
             Load preview from data structure.
             --------------------------------------- */
          string fileName = Path.GetTempFileName();

          /*
             SIGNATURE CAPTURE
             */
          TheCanvas.Reset();
          // The canvas was reset just above, so a packet with no Canvas value, or with an empty
          // byte array, leaves the signature area blank instead of keeping the previous drawing.
          if( DataPreview.TestValue( "Canvas" ) )		// double check
          {
            byte[] raw = DataPreview.GetFile( "Canvas" );
            // A zero-length file is skipped, so no temp write and no load are tried for it.
            if( raw.Length > 0 )
            {
              // The same temp path serves the canvas and every graph; each write overwrites it,
              // and it is deleted after each use.
              RawFile.Write( fileName, raw );

              // Canvas uses exception() - do not test on File.Exists()
              try
              {
		TheCanvas.Reset();
                // Any exception from FileIn is swallowed, so the canvas keeps whatever state the
                // load left and the method carries on to the graphs.
                TheCanvas.FileIn( fileName );
              }
              catch
              {
              }

              // File.Delete does not throw when the file is already gone, so the unconditional
              // delete at the end of the case is still harmless after this one.
              File.Delete( fileName );
            }
          }


          /*
             GRAPHS
             */
          string gn = String.Empty;
          // The list is emptied before reading, so graphs from an earlier preview never remain;
          // because a graph that fails to load is skipped, GraphList can hold fewer items than the
          // Graphs array.
          GraphList.Clear();
          if( DataPreview.TestArray( "Graphs" ) )		// double check
          {
            // Each index of the array is read on its own; an empty entry at index i is skipped
            // without shifting the later graphs.
            int size = DataPreview.SizeArray( "Graphs" );
            for( int i=0 ; i<size ; i++ )
            {
              byte[] raw = DataPreview.GetFile( "Graphs", i );
              if( raw.Length > 0 )
              {
                RawFile.Write( fileName, raw );

                // Graph uses exception() - do not test on File.Exists()
                try
                {
                  // A Graph is added to GraphList and named in gn only after FileIn returns
                  // without throwing.
                  Graph g = new Graph();
                  g.FileIn( fileName );
                  GraphList.Add( g );
                  // gn becomes a comma-joined list of the loaded names; graphs named A and B give
                  // "A,B", which is split back into two names below.
                  if( gn.Length > 0 )
                    gn += ",";
                  gn += g.Name;
                }
                catch
                {
                }

                File.Delete( fileName );
              }
            }
          }

          // Stays empty when no graph loaded, and RadioNameTagList then disables every graph radio
          // button.
          string[] name = new string[0];

          if( gn.Length > 0 )
            name = gn.Split( new char[1] { ',' } );

          // Enables only the graph buttons whose Tag matches a loaded graph name, ignoring case;
          // the earlier selection is kept if its button is still enabled, otherwise the first
          // enabled button is checked.
          RadioNameTagList( ControlGraph(), name );

          // The temp file is made even when nothing was written to it.
          File.Delete( fileName );

          break;
      }
    }

    /* ---------------------------------------------------------
       PullDataPreview
     * --------------------------------------------------------- */
    private void PullDataPreview( bool mute )
    {
      // Other modes leave DataPreview as it was, with no reset and no values written.
      switch( Mode )
      {
        case ProdFormMode.Stand :
        case ProdFormMode.Applet :
          /* ---------------------------------------
             DESCRIPTION:
             Unload preview into data structure.
             --------------------------------------- */
          DataPreview.Reset();

          // One temp path is reused for the canvas and for each graph, and it is deleted after
          // every read.
          string fileName = Path.GetTempFileName();

          /*
             SIGNATURE CAPTURE
             */
          TheCanvas.ImageType = "JPEG";
          // ImageType is set just above, so the canvas file is written as a JPEG before its bytes
          // are read.
          TheCanvas.FileOut( fileName );
          DataPreview["Canvas"] = RawFile.Read( fileName );
          File.Delete( fileName );

          // IsSigned looks only at the Client signature capture, so the flag is false when that
          // capture is missing or unsigned.
          DataPreview["IsSigned"] = IsSigned( TheCanvas );

          /*
             GRAPHS
             */
          int size = GraphList.Count;
          // Each graph is stored at the same index it holds in GraphList, and PushDataPreview
          // reads them back in that index order.
          for( int i=0 ; i<size ; i++ )
          {
            // GraphList holds only Graph objects, since PushDataPreview adds nothing else; the
            // cast depends on that.
            Graph g = (Graph)GraphList[i];
            g.FileOut( fileName );
            DataPreview["Graphs", i] = RawFile.Read( fileName );
            File.Delete( fileName );
          }

          break;
      }
    }

    /* ---------------------------------------------------------
       RiderControl
     * --------------------------------------------------------- */
    private ArrayList RiderControl()
    {
      /* ----------------------------------
         DESCRIPTION:
         Get rider controls and sort.
         ---------------------------------- */

      // CREATE TEMPLATE
      ArrayList temp = new ArrayList();

      // BUILD CONTENT
      temp.Add( RadioRiderOpt0 );
      temp.Add( RadioRiderOpt1 );
      temp.Add( RadioRiderOpt2 );

      // The order of the list is the search order used by RadioSelectFirst and RadioNameTagSet, so
      // RadioRiderOpt0 is the first choice when a fallback selection is needed.
      return temp;
    }

    /* ---------------------------------------------------------
       RiderClear
     * --------------------------------------------------------- */
    private void RiderClear( ArrayList control )
    {
      /* ----------------------------------
         DESCRIPTION:
         Leave all controls unchecked
         and disabled.
         ---------------------------------- */
      int count = control.Count;
      for( int i=0 ; i<count ; i++ )
      {
        // Every item must be a RadioButton; the cast applies to the whole list.
        RadioButton temp = (RadioButton)control[i];
        // Unchecked before being disabled, so no disabled button is left selected.
        temp.Checked = false;
        temp.Enabled = false;
      }
    }

    /* ---------------------------------------------------------
       AnnControl
     * --------------------------------------------------------- */
    private ArrayList AnnControl()
    {
      /* ----------------------------------
         DESCRIPTION:
         Get annuity controls and sort.
         ---------------------------------- */

      // CREATE TEMPLATE
      ArrayList temp = new ArrayList();

      // BUILD CONTENT
      temp.Add( CheckAnnOpt0 );
      // Nine check boxes in fixed order; CheckNameTagSet stops at the first one whose Tag matches.
      temp.Add( CheckAnnOpt1 );
      temp.Add( CheckAnnOpt2 );
      temp.Add( CheckAnnOpt3 );
      temp.Add( CheckAnnOpt4 );
      temp.Add( CheckAnnOpt5 );
      temp.Add( CheckAnnOpt6 );
      temp.Add( CheckAnnOpt7 );
      temp.Add( CheckAnnOpt8 );

      return temp;
    }

    /* ---------------------------------------------------------
       AnnClear
     * --------------------------------------------------------- */
    private void AnnClear( ArrayList control )
    {
      /* ----------------------------------
         DESCRIPTION:
         Leave all controls unchecked
         and disabled.
         ---------------------------------- */
      int count = control.Count;
      for( int i=0 ; i<count ; i++ )
      {
        // Every item must be a CheckBox, as AnnControl builds the list.
        CheckBox temp = (CheckBox)control[i];
        temp.Checked = false;
        temp.Enabled = false;
      }
    }

    /* ---------------------------------------------------------
       CheckNameTagSet
     * --------------------------------------------------------- */
    private void CheckNameTagSet( ArrayList control, string n )
    {
      /* ----------------------------------
         DESCRIPTION:
         Check a checkbox.
      			       ---------------------------------- */
      int count = control.Count;
      for( int i=0 ; i<count ; i++ )
      {
        CheckBox check = (CheckBox)control[i];
        // The match ignores case, so "opt1" matches a Tag of "Opt1".
        if( String.Compare( n, (string)check.Tag, true ) == 0 )
        {
          // A disabled match is left unchecked, and the break that follows stops the search, so no
          // later box with the same Tag is tried; no box is ever unchecked here.
          if( check.Enabled )
            check.Checked = true;
          break;
        }
      }
    }

    /* ---------------------------------------------------------
       RadioSelectFirst
     * --------------------------------------------------------- */
    private void RadioSelectFirst( ArrayList control )
    {
      /* ----------------------------------
         DESCRIPTION:
         Select the first radio button
         enabled.
         ---------------------------------- */
      int count = control.Count;
      // Scans in list order; when no button is enabled nothing is checked, and buttons that were
      // already checked are not cleared.
      for( int i=0 ; i<count ; i++ )
      {
        RadioButton temp = (RadioButton)control[i];
        if( temp.Enabled )
        {
          temp.Checked = true;
          break;
        }
      }
    }

    /* ---------------------------------------------------------
       RadioNameTagSet
     * --------------------------------------------------------- */
    private void RadioNameTagSet( ArrayList control, string n )
    {
      /* ----------------------------------
         DESCRIPTION:
         Check a radio button.
      			       ---------------------------------- */
      int i, count;

      // ASSUME FAILURE
      bool fail = true;

      // SEARCH IF NAME ISN'T NULL
      count = control.Count;
      // n must not be null; an empty name skips the search and goes straight to the first enabled
      // button.
      if( n.Length > 0 )
      {
        for( i=0 ; i<count ; i++ )
        {
          RadioButton rb = (RadioButton)control[i];
          // Buttons whose Tag is not a string are passed over and can only be reached through the
          // fallback.
          if( rb.Tag is String )
          {
            if( String.Compare( (string)rb.Tag, n, true ) == 0 )
            {
              // A disabled match ends the search with fail still true. Example: tags Opt0, Opt1,
              // Opt2 with n "opt1" and Opt1 disabled leave fail true, so the first enabled button,
              // Opt0 if it is enabled, is checked.
              if( rb.Enabled )
              {
                rb.Checked = true;
                fail = false;
              }
              break;
            }
          }
        }
      }

      // NO SUCCESS - SELECT FIRST
      if( fail )
        RadioSelectFirst( control );
    }

    /* ---------------------------------------------------------
       RadioNameTagGet
     * --------------------------------------------------------- */
    private string RadioNameTagGet( ArrayList control )
    {
      /* ----------------------------------
         DESCRIPTION:
         Get checked radio button.
      			       ---------------------------------- */
      int i, count;
      // Returns the Tag of the first checked button, or an empty string when none is checked or
      // when the checked one has no string Tag.
      string n = String.Empty;
      count = control.Count;
      for( i=0 ; i<count ; i++ )
      {
        RadioButton rb = (RadioButton)control[i];
        if( rb.Checked )
        {
          if( !(rb.Tag is String) )
            break;

          n = (string)rb.Tag;
          break;
        }
      }
      return n;
    }

    /* ---------------------------------------------------------
       RadioNameTagList
     * --------------------------------------------------------- */
    private void RadioNameTagList( ArrayList control, string[] name )
    {
      /* ----------------------------------
         DESCRIPTION:
         Enable only controls in list.
      				---------------------------------- */

      // FIND SELECTED NAME
      string curn = RadioNameTagGet( control );

      int i, count;

      // ENABLE MATCHES
      count = control.Count;
      // Every button is unchecked in this loop, which is why the current selection was read into
      // curn first; RadioNameTagSet then restores it when its button is still enabled.
      for( i=0 ; i<count ; i++ )
      {
        RadioButton ctl = (RadioButton)control[i];
        ctl.Checked = false;
        bool fail = true;
        // A button without a string Tag never matches and is always disabled.
        if( ctl.Tag is String )
        {
          for( int n=0 ; n<name.Length ; n++ )
            if( String.Compare( (string)ctl.Tag, name[n], true ) == 0 )
            {
              fail = false;
              break;
            }
        }
        // Buttons not named in the list are disabled and unchecked; the matching buttons are
        // enabled but stay unchecked until the selection is resolved below.
        if( fail )
        {
          ctl.Enabled = false;
          ctl.Checked = false;
        }
        else
          ctl.Enabled = true;
      }

      // RESOLVE SELECTION
      RadioNameTagSet( control, curn );
    }

    /* ---------------------------------------------------------
       ControlGraph
     * --------------------------------------------------------- */
    private ArrayList ControlGraph()
    {
      /* ----------------------------------
         DESCRIPTION:
         Get graph controls and sort.
         ---------------------------------- */

      // CREATE TEMPLATE
      ArrayList temp = new ArrayList();

      // BUILD CONTENT
      temp.Add( RadioGraph0 );
      temp.Add( RadioGraph1 );
      temp.Add( RadioGraph2 );

      // The order of the list is the fallback order for the graph selection: RadioGraph0 first.
      return temp;
    }

    /* ---------------------------------------------------------
       GraphInvoke
     * --------------------------------------------------------- */
    private void GraphInvoke( Graph the_graph, string graph )
    {
      /* ----------------------------------
         DESCRIPTION:
         Build graph.
         ---------------------------------- */
      DataOptGraph.Reset();
      // DataOptGraph is reset and then filled with the graph name, the saved layout for that graph
      // and theme 0 before either loader runs.
      DataOptGraph["Graph"] = graph;
      // Reads the layout token that GraphDisplay saves under "Layout" plus the graph name, so a
      // graph is rebuilt with the layout it had when it was last replaced.
      DataOptGraph["Layout"] = Init.GetString( "Layout" + graph );
      DataOptGraph["Theme"] = 0;
      this.Cursor = Cursors.WaitCursor;

      // In Service mode the graph is built through the remote service settings; in any other mode
      // it is built locally from RPath and the ObjGraph entry of Profile.
      if( p_mode == ProxyMode.Service )
      {
        ProdGraphLoad.Service(
          this
          , p_setup
          , ServiceURL
          , ServiceTimeout
          , ServiceGate
          , ServiceKey
          , ProdIndex
          , DataPerson
          , DataIn
          , DataOut
          , DataOptGraph
          , the_graph
          );
      }
      else
      {
        ProdGraphLoad.Invoke(
          RPath
          , Profile.GetString( "ObjGraph" )
          , Profile
          , DataPerson
          , DataIn
          , DataOut
          , DataOptGraph
          , the_graph
          );
      }

      // The cursor is cleared after whichever loader ran.
      this.Cursor = null;
    }

    /* ---------------------------------------------------------
       GraphDisplay
     * --------------------------------------------------------- */
    private void GraphDisplay( Graph the_graph )
    {
      /* ----------------------------------
         DESCRIPTION:
         Show graph.
         ---------------------------------- */

      // SAVE CURRENT LAYOUT
      Graph cur = PreviewGraph.TheGraph;
      // The outgoing graph's layout is saved before the new graph is assigned; a graph with an
      // empty Name is not saved.
      if( cur != null )
        if( cur.Name.Length > 0 )
          Init.TokenSet( "Layout" + cur.Name, cur.Layout );

      // ASSIGN GRAPH
      PreviewGraph.TheGraph = the_graph;
    }

    /* ---------------------------------------------------------
       ShowArrayMP
     * --------------------------------------------------------- */
    private void ShowArrayMP()
    {
      /* ----------------------------------
         DESCRIPTION:
         Show MP array in upper right User
         Input panel.
         ---------------------------------- */

      // Premium 1
      // ----------------------------------
      if( PanelPrem1.Enabled )
        TextPrem1.Text = TextForm.SetDollar( ModalPremiums[AgeStart+0], 2 );
      else
        TextPrem1.Text = String.Empty;

      // Premium 2
      // ----------------------------------
      if( PanelPrem2.Enabled )
        TextPrem2.Text = TextForm.SetDollar( ModalPremiums[AgeStart+1], 2 );
      else
        TextPrem2.Text = String.Empty;

      // Premium 3
      // ----------------------------------
      if( PanelPrem3.Enabled )
        TextPrem3.Text = TextForm.SetDollar( ModalPremiums[AgeStart+2], 2 );
      else
        TextPrem3.Text = String.Empty;

      // Premium 4
      // ----------------------------------
      if( PanelPrem4.Enabled )
        TextPrem4.Text = TextForm.SetDollar( ModalPremiums[AgeStart+3], 2 );
      else
        TextPrem4.Text = String.Empty;

      // Premium 5
      // ----------------------------------
      if( PanelPrem5.Enabled )
        TextPrem5.Text = TextForm.SetDollar( ModalPremiums[AgeStart+4], 2 );
      else
        TextPrem5.Text = String.Empty;

      // Premium box k shows ModalPremiums[AgeStart+k-1], so AgeStart 60 puts ages 60 to 64 in the
      // five boxes. IncomeSetup runs afterwards because AppendRider tests those premiums against
      // AllowPrem.
      IncomeSetup();
    }

    /* ---------------------------------------------------------
       ShowArrayMW
     * --------------------------------------------------------- */
    private void ShowArrayMW()
    {
      /* ----------------------------------
         DESCRIPTION:
         Show MW array in middle right
         User Input Panel.
         ---------------------------------- */
      int i;
      // Ages below AgeStart take the AgeStart value, and the next loop gives ages from AgeStop to
      // 99 the AgeStop-1 value. With AgeStart 60 and AgeStop 90, entries 0 to 59 copy entry 60 and
      // entries 90 to 99 copy entry 89. Both ages must lie inside the 100 entries, and AgeStop
      // must be at least 1.
      for( i=0 ; i<AgeStart ; i++ )
        ModalWithdrawals[i] = ModalWithdrawals[AgeStart];

      for( i=AgeStop ; i<100 ; i++ )
        ModalWithdrawals[i] = ModalWithdrawals[AgeStop-1];

      // When DropPull returns null, the amount box is blanked and disabled.
      object mode = DropPull( DropWithType );
      if( mode != null )
      {
        // varied turns true when any entry differs from entry 0. The box then shows the MustView
        // text and is disabled instead of showing one dollar amount.
        bool varied = false;
        // A mode string not listed below leaves TextWithAmount unchanged.
        decimal v = new decimal(0);
        switch( mode.ToString() )
        {
          case "Amount" :
            varied = false;
            v = ModalWithdrawals[0];
            // After the padding above, the entries outside the policy span copy its first and last
            // values. One amount is shown only when all 100 entries equal entry 0; otherwise the
            // MustView text is shown.
            for( i=0 ; i<100 ; i++ )
              if( v != ModalWithdrawals[i] )
              {
                varied = true;
                break;
              }

            if( varied )
            {
              TextWithAmount.Text = GetStringTable()["MustView"];
              TextWithAmount.Enabled = false;
            }
            else
            {
              TextWithAmount.Enabled = true;
              TextWithAmount.Text = TextForm.SetDollar( v, 2 );
            }
            break;

          // These modes hold -1 in every entry (see ResolveWithType), so the box never shows a
          // dollar amount.
          case "Interest" :
          case "Free" :
            TextWithAmount.Text = GetStringTable()["MustView"];
            TextWithAmount.Enabled = false;
            break;

          case "RMD" :
            TextWithAmount.Text = String.Empty;
            TextWithAmount.Enabled = false;
            break;
        }
      }
      else
      {
        TextWithAmount.Text = String.Empty;
        TextWithAmount.Enabled = false;
      }
      // Rebuilt because AppendRider tests the withdrawals against AllowWith.
      IncomeSetup();
    }

    /* ---------------------------------------------------------
       GetFontSize
     * --------------------------------------------------------- */
    private int GetFontSize()
    {
      return font_size;
    }

    /* ---------------------------------------------------------
       GetFontFactor
     * --------------------------------------------------------- */
    private float GetFontFactor( int f_size )
    {
      return FontSize.Factor( f_size );
    }

    /* ---------------------------------------------------------
       GetStringTable
     * --------------------------------------------------------- */
    private StringTable GetStringTable()
    {
      return lang_table;
    }

    /* ---------------------------------------------------------
       GetLangElement
     * --------------------------------------------------------- */
    private System.Xml.XmlElement GetLangElement()
    {
      return lang_document.DocumentElement;
    }

    /* ---------------------------------------------------------
       FontSizeChange
     * --------------------------------------------------------- */
    private void FontSizeChange( int f_size )
    {
      // Order matters: the new size is stored first, so the menu check mark and the sizer factor
      // below read it, and it is then saved to Init.
      font_size = f_size;
      FontSizeMenu();
      ResolveSizer();
      Init.TokenSet( "FontSize", font_size );
    }

    /* ---------------------------------------------------------
       FontSizeMenu
     * --------------------------------------------------------- */
    private void FontSizeMenu()
    {
      // font_size is used as an item index, so font_size 2 checks the third dropdown item and
      // unchecks the rest; every item must be a ToolStripMenuItem.
      int count = MainViewSize.DropDown.Items.Count;
      for( int i=0 ; i<count ; i++ )
      {
        bool bullet = false;
        if( i == font_size )
          bullet = true;
        ((ToolStripMenuItem)MainViewSize.DropDown.Items[i]).Checked = bullet;
      }
    }

    /* ---------------------------------------------------------
       IsSigned
     * --------------------------------------------------------- */
    private bool IsSigned( Canvas the_canvas )
    {
      /* ----------------------------------
         DESCRIPTION:
         Are all required signatures in
         --  'the_canvas'?
         ---------------------------------- */

      // ASSUME NO SIGNATURE
      bool signed = false;

      // Only the capture named Client counts; a canvas without it is reported as unsigned.
      if( the_canvas.HasSigCap( "Client" ) )
      {
        CanvasSigCap c = the_canvas.GetSigCap( "Client" );
        if( c.signed )
          signed = true;
      }
      return signed;
    }

    /* ---------------------------------------------------------
       ResolveSizer
     * --------------------------------------------------------- */
    private void ResolveSizer()
    {
      // The factor comes from FontSize.Factor for the current size, and both the layout update and
      // the minimum form size use it.
      float factor = GetFontFactor( GetFontSize() );
      TheSizer.Update( factor );

      TheSizer.FormMin( factor );
    }

    /* ---------------------------------------------------------
       DoInternetUpdate
     * --------------------------------------------------------- */
    private bool DoInternetUpdate( Form the_parent )
    {
      /* ----------------------------------
         DESCRIPTION:
         The actual update procedure to
         check the update service for new
         versions.
         ---------------------------------- */
      bool done = false;
      // Returns true only when AppUpdate.Invoke returns without throwing; any exception is shown
      // through AppUpdateErr with its message, and false is returned.
      try
      {
        AppUpdate.Invoke(
          the_parent
          , GetLangElement()
          , p_setup
          , ServiceURL
          , ServiceTimeout
          , ServiceGate
          , ServiceKey
          , UpdateBuild
          , RPath
          );
        done = true;
      }
      catch( Exception e )
      {
        AppUpdateErr aue = new AppUpdateErr();
        aue.Message( the_parent, e.Message );
      }
      return done;
    }

    /* ---------------------------------------------------------
       EventNewAge
     * --------------------------------------------------------- */
    private void EventNewAge()
    {
      /* ----------------------------------
         DESCRIPTION:
         Adjust for age change.
         ---------------------------------- */
      ShowProduct();
    }

    /* ---------------------------------------------------------
       EventNewState
     * --------------------------------------------------------- */
    private void EventNewState()
    {
      /* ----------------------------------
         DESCRIPTION:
         Adjust for state change.
         ---------------------------------- */
      ShowProduct();
    }

    /* ---------------------------------------------------------
       FilterByList
     * --------------------------------------------------------- */
    private bool FilterByList( string[] f_list )
    {
      /* ----------------------------------
         RETURN:
         True, Yes any products were listed.
         ---------------------------------- */
      bool listed = false;

      // Lists the records under the empty path of the current Profile root and compares each
      // record's Index with the filter list, ignoring case.
      string[] list = Profile.ListRecord( String.Empty );

      int n, m;

      m = list.Length;
      for( n=0 ; n<m ; n++ )
      {
        string index = Profile.GetString( list[n] + ".Index" );

        bool match = false;
        foreach( string f in f_list )
          if( String.Compare( f, index, true ) == 0 )
          {
            match = true;
            break;
          }

        // Records that match are kept, and every other record is dropped from Profile itself, so
        // the filter changes Profile for all later reads. An empty f_list drops every record and
        // returns false.
        if( match )
          listed = true;
        else
          Profile.DropRecord( list[n] );
      }

      return listed;
    }

    /* ---------------------------------------------------------
       ShowProduct
     * --------------------------------------------------------- */
    private void ShowProduct()
    {
      /* ----------------------------------
         DESCRIPTION:
         Show products compatilbe with
         profile, age and selected state.
         ---------------------------------- */
      int n, m;

      // The selected product's index is remembered before the dropdown is cleared, so FindProduct
      // can select it again after the rebuild.
      string selected = String.Empty;
      if( DropProduct.SelectedIndex != -1 )
        selected = ((ProductItem)DropProduct.SelectedItem).ProdIndex;

      DropProduct.Items.Clear();

      /* SEARCH THRU PRODUCT LIST
         --------------------------------- */
      DateTime d_now = DateTime.Today;

      // Root is cleared so the product records are listed from the top, then set to each record in
      // turn; the saved root is restored after the loop.
      string p_save = Profile.Root;
      Profile.Root = String.Empty;

      string[] p_list = Profile.ListRecord( String.Empty );		// PRODUCT
      m = p_list.Length;
      for( n=0 ; n<m ; n++ )
      {
        /* TEST DATES
           --------------------------------- */
        Profile.Root = p_list[n];
        bool match = true;

        /* PRODUCT DATES
           ------------------------------- */
        object p_date_on = Profile.GetData( "DateOn" );
        object p_date_off = Profile.GetData( "DateOff" );
        // A product needs a DateTime DateOn that is not later than today; DateOff is optional, and
        // today must fall before it, so the DateOff day itself is excluded. A missing or non-date
        // DateOn excludes the product.
        if( p_date_on is DateTime )
        {
          if( d_now >= (DateTime)p_date_on )
          {
            if( p_date_off is DateTime )
              if( d_now >= (DateTime)p_date_off )
                match = false;
          } 
          else
            match = false;
        }
        else
          match = false;

        /* STATE
           ---------------------------------------- */
        if( Profile.GetInt32( "State()." + TheState.StateCode ) == 0 )
          match = false;

        /* AGE
           ---------------------------------------- */
        int a_cur;

        // Age mode 1 uses the age at the nearest birthday; any other value uses the age at the
        // last birthday.
        int a_act = Profile.GetInt32( "Age().Mode" );
        if( a_act == 1 )
          a_cur = TheAge.AgeNearest;
        else
          a_cur = TheAge.AgeLast;

        // IssueMin and IssueMax are both inclusive; a product fails when the age is outside them,
        // even after it has passed the date and state tests.
        if( a_cur < Profile.GetInt32( "Age().IssueMin" ) )
          match = false;

        if( a_cur > Profile.GetInt32( "Age().IssueMax" ) )
          match = false;


        /* ADD PRODUCT TO LIST
           ---------------------------------------- */
        if( match )
        {
          // Only products that pass every test get an entry, built from their Name and Index.
          DropProduct.Items.Add(
            new ProductItem(
              Profile.GetString( "Name" ),
              Profile.GetString( "Index" )
              )
            );
        }
      }
      Profile.Root = p_save;

      // The grid is drawn from the new dropdown items before FindProduct changes the selection.
      DrawProduct();
      FindProduct( selected );
    }

    /* ---------------------------------------------------------
       DrawProduct
     * --------------------------------------------------------- */
    private void DrawProduct()
    {
      int i, n, m;

      // The prefix of the state-specific rate tables for the current state code, used below for
      // the AV and SV rates.
      string pre = "StateSpecific(" + TheState.StateCode + ")" + ".";

      // The grid is reset on every call, so an empty product list leaves it blank.
      GridProduct.Reset();
      m = DropProduct.Items.Count;
      if( m > 0 )
      {
        StringTable lc = GetStringTable();
        // Suspend and Resume bracket the whole rebuild, so the grid is redrawn once at the end.
        GridProduct.Suspend();
        GridProduct.FontName = GridProduct.Font.Name;
        // Headings use 1.2 times the grid font, truncated to an integer: an 8.25 point font gives
        // 9.9, so 9.
        GridProduct.FontSize = (int)(GridProduct.Font.Size * 1.2f);
        GridProduct.FontBold = false;

        GridProduct.CellAlignX = (int)LedgerAlignX.Left;
        // The indexer is [column, row]. Row 1 holds the group titles and row 2 the Rate captions
        // under them.
        GridProduct[1,2] = lc["GridProductName"];

        GridProduct.CellAlignX = (int)LedgerAlignX.Center;
        GridProduct[2,1] = lc["GridProductGuaranteed"];
        GridProduct[2,2] = lc["GridProductRate"];
        GridProduct[3,1] = lc["GridProductAV"];
        GridProduct[3,2] = lc["GridProductRate"];
        GridProduct[4,1] = lc["GridProductSV"];
        GridProduct[4,2] = lc["GridProductRate"];
        // With two heading rows, product i goes on row 2 + 1 + i, so the first product is on row
        // 3.
        GridProduct.HeadingSize = 2;
        GridProduct.YSize( 1, GridProduct.YAuto( 1 ) );
        GridProduct.YSize( 2, GridProduct.YAuto( 2 ) );

        // DEFAULT CELL COLOR
        GridProduct.FontName = GridProduct.Font.Name;
        // Data rows go back to the plain grid font size.
        GridProduct.FontSize = (int)(GridProduct.Font.Size * 1.0);
        GridProduct.FontBold = false;

        string p_save = Profile.Root;

        for( i=0 ; i<m ; i++ )
        {
          // Each product is read under "Product(" plus its index + ")", the root built from the
          // index held in the dropdown item.
          Profile.Root = "Product(" + ((ProductItem)DropProduct.Items[i]).ProdIndex + ")";

          n = GridProduct.HeadingSize + 1 + i;

          GridProduct.CellAlignX = (int)LedgerAlignX.Left;
          GridProduct[1,n] = Profile.GetString( "Name" );

          // RATES
          GridProduct.CellAlignX = (int)LedgerAlignX.Right;

          // Guaranteed Rate:
          string gr = TextForm.SetPercent( Profile.GetDecimal( "StateRate()."+TheState.StateCode ), 2 );
          GridProduct[2,n] = gr;

          // Use State specific table if it exists.
          // -----------------------------------------------------------------
          string temp1 = pre;
          // The AV rate comes from StateSpecific(code).InterestRate(AV) when that table's Root
          // exists, otherwise from the plain InterestRate(AV) table.
          if( !Profile.Exists( temp1 + "InterestRate(AV).Root" ) )
            temp1 = String.Empty;

          decimal avr = Profile.GetDecimal( temp1 + "InterestRate(AV).Rate" );

          // Use State specific table if it exists.
          // -----------------------------------------------------------------
          string temp2 = pre;
          // The SV rate follows the same rule with its own table, so one rate can be
          // state-specific while the other is not.
          if( !Profile.Exists( temp2 + "InterestRate(SV).Root" ) )
            temp2 = String.Empty;

          decimal svr = Profile.GetDecimal( temp2 + "InterestRate(SV).Rate" );

          GridProduct[3,n] = TextForm.SetPercent( avr, 2 );
          GridProduct[4,n] = TextForm.SetPercent( svr, 2 );

          GridProduct.YSize( n, GridProduct.YAuto( n ) );
        }


        float factor = GetFontFactor( GetFontSize() );
        // Column widths scale with the font factor: at 1.25 the name column is 250 and each rate
        // column 92, since 92.5 truncates.
        GridProduct.XSize( 1, (int)(200 * factor) );
        GridProduct.XSize( 2, (int)( 74 * factor) );
        GridProduct.XSize( 3, (int)( 74 * factor) );
        GridProduct.XSize( 4, (int)( 74 * factor) );

        GridProduct.Resume();
        // The root is restored only inside this branch; when no products are listed, the root was
        // never changed here.
        Profile.Root = p_save;
      }
    }

    /* ---------------------------------------------------------
       FindProduct
     * --------------------------------------------------------- */
    private void FindProduct( string p_index )
    {
      int m = DropProduct.Items.Count;
      // With no products, Profile.Root is cleared and the whole product state is reset.
      if( m == 0 )
      {
        Profile.Root = String.Empty;
        ProductClear();
        return;
      }

      int newSelect = -1;
      // An empty index selects the first product.
      if( p_index.Length == 0 )
      {
        newSelect = 0;
      }
      else
      {
        int i;
        for( i=0 ; i<m ; i++ )
        {
          if( ((ProductItem)DropProduct.Items[i]).IsEqual( p_index ) )
          {
            newSelect = i;
            break;
          }
        }

        // When the remembered product is no longer listed, the first product is selected instead.
        if( newSelect == -1 )
          newSelect = 0;
      }

      DropProduct.SelectedIndex = newSelect;
    }

    /* ---------------------------------------------------------
       ProductClear
     * --------------------------------------------------------- */
    private void ProductClear()
    {
      /* ----------------------------------
         DESCRIPTION:
         Clear Product.
         ---------------------------------- */
      CompIndex = String.Empty;
      CompName = String.Empty;
      ProdIndex = String.Empty;
      ProdName = String.Empty;
      ProdClass = String.Empty;
      ProdType = String.Empty;
      ProdApp = String.Empty;

			ProdUrl = String.Empty;
			PushUrl.Enabled = false;
			PushUrl.Visible = false;

      // AgeStart falls back to the nearest-birthday age, whatever the age mode, and AgeStop to
      // 100.
      AgeStart = TheAge.AgeNearest;
      AgeStop = 100;

      ClearType();

      // All five premium panels are hidden and disabled before ShowArrayMP runs, so it blanks all
      // five boxes.
      PanelPrem1.Visible = false;
      PanelPrem1.Enabled = false;
      PanelPrem2.Visible = false;
      PanelPrem2.Enabled = false;
      PanelPrem3.Visible = false;
      PanelPrem3.Enabled = false;
      PanelPrem4.Visible = false;
      PanelPrem4.Enabled = false;
      PanelPrem5.Visible = false;
      PanelPrem5.Enabled = false;
      ShowArrayMP();

      // Both withdrawal dropdowns are emptied, so no mode or type stays selectable without a
      // product.
      DropWithMode.Items.Clear();
      DropWithType.Items.Clear();

      // Runs after ShowArrayMP, which rebuilt the income lists through IncomeSetup; emptying them
      // here leaves both income choices disabled.
      IncomeClear();

      // With CompName and ProdName now empty, the caption drops the company and product part.
      SetCaption();
      NoProduct();
    }

    /* ---------------------------------------------------------
       ProductSetup
     * --------------------------------------------------------- */
    private void ProductSetup()
    {
      /* ----------------------------------
         DESCRIPTION:
         Setup Product selected.
         ---------------------------------- */
      string dmode = String.Empty;

      // Every key here is read relative to the current Profile.Root, so the root must already
      // point at the chosen product record.
      CompIndex = Profile.GetString( "Company" );
      CompName = Profile.GetString( "Company().Name" );

      ProdIndex = Profile.GetString( "Index" );
      ProdName = Profile.GetString( "Name" );
      ProdClass = Profile.GetString( "Class" );
      ProdType = Profile.GetString( "Type" );
      ProdApp = Profile.GetString( "FileApp" );

			ProdUrl = Profile.GetString( "Url" );
			// The link button is shown and enabled only when the product has a non-empty Url.
			if( ProdUrl.Length == 0 )
			{
				PushUrl.Enabled = false;
				PushUrl.Visible = false;
			}
			else
			{
				PushUrl.Enabled = true;
				PushUrl.Visible = true;
			}

      // The same age mode rule as in ShowProduct: 1 means the nearest-birthday age, anything else
      // the last-birthday age.
      int a_act = Profile.GetInt32( "Age().Mode" );
      if( a_act == 1 )
        AgeStart = TheAge.AgeNearest;
      else
        AgeStart = TheAge.AgeLast;

      AgeStop = Profile.GetInt32( "Age().Expire" );

      /* Age Expire Used By Income, NOT AgeStop
         ----------------------------------------------- */
      AgeExpire = Profile.GetInt32( "Age().Expire" );

      // SetupType runs after AgeStart is set, because it removes the qualified type for ages
      // outside 18 to 100.
      SetupType();

      /* MULTIPLE PREMIUMS
         ----------------------------------------------- */
      int p_mm = Profile.GetInt32( "MultiplePremium().Maximum" );
      int i;

      // Premiums outside ages AgeStart to AgeStart+p_mm-1 are zeroed; AgeStart 60 with a maximum
      // of 3 keeps ages 60, 61 and 62, and a maximum of 0 zeroes every entry.
      for( i=0 ; i<ModalPremiums.Length ; i++ )
        if( (i < AgeStart) || (i > (AgeStart+p_mm)-1) )
          ModalPremiums[i] = new decimal(0);

      /*  Visibility
         ----------------------------------------------- */
      bool[] visible = new bool[5];
      // The first p_mm panels are shown; a maximum above 5 still shows only the five panels.
      for( i=0 ; i<5 ; i++ )
        visible[i] = ( i < p_mm ) ? true : false;

      PanelPrem1.Visible = visible[0];
      PanelPrem1.Enabled = visible[0];
      PanelPrem2.Visible = visible[1];
      PanelPrem2.Enabled = visible[1];
      PanelPrem3.Visible = visible[2];
      PanelPrem3.Enabled = visible[2];
      PanelPrem4.Visible = visible[3];
      PanelPrem4.Enabled = visible[3];
      PanelPrem5.Visible = visible[4];
      PanelPrem5.Enabled = visible[4];

      // Runs after the panel flags are set, so hidden panels show empty boxes.
      ShowArrayMP();

      /* WITHDRAWAL MODES
         ----------------------------------------------- */
      dmode = "Mode(Withdrawal)";
      // Uses the withdrawal-specific mode table when it exists, otherwise the general Mode()
      // table.
      if( !Profile.Exists( dmode + ".Root" ) )
        dmode = "Mode()";

      DropFillMode( DropWithMode, dmode );
      DropFillWithType( DropWithType );

      // IncomeSetup runs again here, after the withdrawal dropdowns are filled.
      IncomeSetup();

      SetCaption();
      NoProduct();
    }

    /* ---------------------------------------------------------
       IncomeClear
     * --------------------------------------------------------- */
    private void IncomeClear()
    {
      ListRider.Clear();
      ListAnn.Clear();

      // ResolveIncome sees both lists empty, so both income choices are disabled.
      ResolveIncome();
    }

    /* ---------------------------------------------------------
       IncomeSetup
     * --------------------------------------------------------- */
    private void IncomeSetup()
    {
      /* ----------------------------------
         DESCRIPTION:
         Setup Rider Pack.
         ---------------------------------- */

      ListRider.Clear();

      /* SEARCH FOR RIDERS
         --------------------------------- */
      if( Profile.Exists( "LIBR().Root" ) )
        AppendRider( "LIBR()" );
      else
      {
        // Numbered riders are searched from LIBR(1) upward and stop at the first missing one, so
        // LIBR(1), LIBR(2) and LIBR(4) give only the first two; an unnumbered LIBR() takes their
        // place entirely.
        int i = 1;
        while( true )
        {
          string prefix = "LIBR(" + i.ToString() + ")";
          if( !Profile.Exists( prefix + ".Root" ) )
            break;

          AppendRider( prefix );
          i++;
        }
      }

      /* SEARCH FOR ANNUITIES
         --------------------------------- */
      ListAnn.Clear();
      // At most one annuity entry is added, and only when the Annuitize() table exists.
      if( Profile.Exists( "Annuitize().Root" ) )
        AppendAnn( "Annuitize()" );

      // The income choices are resolved against the lists just rebuilt.
      ResolveIncome();
    }

    /* ---------------------------------------------------------
       AppendRider
     * --------------------------------------------------------- */
    private void AppendRider( string prefix )
    {
      /* ----------------------------------
         DESCRIPTION:
         Append Rider data.
         ---------------------------------- */

      /* Date Range
         -------------------------------- */
      bool valid = true;
      DateTime d_now = DateTime.Today;

      object d_on = Profile.GetData( prefix + ".DateOn" );
      object d_off = Profile.GetData( prefix + ".DateOff" );

      // The same date rule as for products: a DateTime DateOn not later than today, and today
      // before DateOff when one is given.
      if( d_on is DateTime )
      {
        if( d_now >= (DateTime)d_on )
        {
          if( d_off is DateTime )
            if( d_now >= (DateTime)d_off )
              valid = false;
        } 
        else
          valid = false;
      }
      else
        valid = false;

      // A rider that fails the date test is left out of ListRider.
      if( !valid )
        return;

      /* State Filter
         -------------------------------- */
      if( Profile.Exists( prefix + ".State().Root" ) )
        if( Profile.GetInt32( prefix + ".State()." + TheState.StateCode ) == 0 )
          return;

      /* Qualified / Non Qualified
         --------------------------------- */
      int min, max;
      // Type 1 is qualified; any other value, including no type selected, uses the non-qualified
      // limits.
      if( RadioGetType() == 1 )			// qualified
      {
        min = Profile.GetInt32( prefix + ".QualifiedMin" );
        max = Profile.GetInt32( prefix + ".QualifiedMax" );
      }
      else
      {
        min = Profile.GetInt32( prefix + ".NonQualifiedMin" );
        max = Profile.GetInt32( prefix + ".NonQualifiedMax" );
      }

      // Both limits are inclusive; AgeStart outside them leaves the rider out.
      if( AgeStart < min )
        return;
      if( AgeStart > max )
        return;


      /* Test Premiums vs Rider Allowed?
             --------------------------------- */
      int i;
      bool f_prem = false;
      // Only ages from AgeStart up to AgeExpire-1 are scanned for a non-zero premium.
      for( i=AgeStart ; i<AgeExpire ; i++ )
			{
				if( ModalPremiums[i] != 0 )
				{
          f_prem = true;
					break;
				}
			}

      bool f_with = false;
      // The -1 that ResolveWithType stores for Interest, Free and RMD counts as a non-zero
      // withdrawal, so those types also require AllowWith.
      for( i=AgeStart ; i<AgeExpire ; i++ )
			{
				if( ModalWithdrawals[i] != 0 )
				{
          f_with = true;
					break;
				}
			}

      // A rider is left out when premiums or withdrawals are present and the matching Allow flag
      // is 0.
      if( f_prem )
      {
        // test prem
        // -------------------------
        if( Profile.GetInt32( prefix + ".AllowPrem" ) == 0 )
          return;
      }

      // test with
      // -------------------------
      if( f_with)
        if( Profile.GetInt32( prefix + ".AllowWith" ) == 0 )
          return;


      /* Package It
         -------------------------------- */
      Packet temp = new Packet();

      // Rider code
      temp["Code"] = Profile.GetString( prefix + ".Code" );

      // Rider desc
      temp["Name"] = Profile.GetString( prefix + ".Name" );

      // Age from
      temp["AgeFrom"] = Math.Max( AgeStart + Profile.GetInt32( prefix + ".MinYears" ), Profile.GetInt32( prefix + ".ElectMin" ) );

      // Age to
      temp["AgeTo"] = Math.Min( AgeStart + Profile.GetInt32( prefix + ".MaxYears" ), Profile.GetInt32( prefix + ".ElectMax" ) );

      // Allow Year Zero
      bool now = false;
      // AgeFrom above is the later of AgeStart+MinYears and ElectMin, and AgeTo the earlier of
      // AgeStart+MaxYears and ElectMax; AgeStart 60, MinYears 5, ElectMin 62 give 65. Year zero is
      // offered only when AllowYearZero is set and AgeStart is at least ElectMin.
      if( Profile.GetBoolean( prefix + ".AllowYearZero" ) )
        if( AgeStart >= Profile.GetInt32( prefix + ".ElectMin" ) )
          now = true;

      temp["CanYearZero"] = now;

      // Option List
      string[] list = new string[0];
      string str_list = Profile.GetString( prefix + ".Option" );
      // An empty Option string stores an empty list, which ResolveRiderOption treats as allowing
      // every option.
      if( str_list.Length > 0 )
        list = str_list.Split( new char[1] { ',' } );

      temp["Option"] = list;


      /* Append to ListRider
         -------------------------------- */
      ListRider.Add( temp );
    }

    /* ---------------------------------------------------------
       AppendAnn
     * --------------------------------------------------------- */
    private void AppendAnn( string prefix )
    {
      /* ----------------------------------
         DESCRIPTION:
         Append Annuity data.
         ---------------------------------- */

      /* State Filter
         -------------------------------- */
      if( Profile.Exists( prefix + ".State().Root" ) )
        if( Profile.GetInt32( prefix + ".State()." + TheState.StateCode ) == 0 )
          return;

      // Annuities get only the state filter; there are no date, age or premium tests here.
      Packet temp = new Packet();

      // Option List
      string[] list = new string[0];
      string str_list = Profile.GetString( prefix + ".Option" );
      // Split on commas with no trimming, so the Option string must list the tags without spaces.
      if( str_list.Length > 0 )
        list = str_list.Split( new char[1] { ',' } );

      temp["Option"] = list;

      /* Append to ListAnn
         -------------------------------- */
      ListAnn.Add( temp );
    }

    /* ---------------------------------------------------------
       SetCaption
     * --------------------------------------------------------- */
    private void SetCaption()
    {
      /* ----------------------------------
         DESCRIPTION:
         Show product in caption.
         ---------------------------------- */
      string temp = String.Empty;

      // The stamp is added only when the BetaRelease packet holds a StampInput value.
      if( BetaRelease.TestValue( "StampInput" ) )
        temp += BetaRelease.GetString( "StampInput" );

      // Parts are joined with " - ": stamp S, program name N, company C and product P give "S - N
      // - C - P"; the company and product pair is added only when both are non-empty.
      if( temp.Length > 0 )
        temp += " - ";
      temp += NameProduct;

      if( (CompName.Length > 0) && (ProdName.Length > 0) )
      {
        if( temp.Length > 0 )
          temp += " - ";
        temp += CompName + " - " + ProdName;
      }

      Text = temp;
    }

    /* ---------------------------------------------------------
       ClearType
     * --------------------------------------------------------- */
    private void ClearType()
    {
      /* Type of Insurance
         ----------------------------------------------- */
      RadioType0.Checked = false;
      // Both type buttons end unchecked and disabled; SetupType enables the allowed ones again
      // afterwards.
      RadioType0.Enabled = false;
      RadioType1.Checked = false;
      RadioType1.Enabled = false;
    }

    /* ---------------------------------------------------------
       SetupType
     * --------------------------------------------------------- */
    private void SetupType()
    {
      // The current type is read before ClearType unchecks both buttons, so it can be restored at
      // the end.
      int curr = RadioGetType();

      ClearType();

      /* Type of Insurance
         ----------------------------------------------- */
      int c_flag = 0x0;
      // Bit 1 allows non-qualified and bit 2 qualified; a product without a Type() table allows
      // both.
      if( Profile.Exists( "Type().Root" ) )
      {
        if( Profile.GetInt32( "Type().NonQualified" ) == 1 )
          c_flag |= 0x1;
        if( Profile.GetInt32( "Type().Qualified" ) == 1 )
          c_flag |= 0x2;
      }
      else
        c_flag |= 0x3;

      int age_q_min = 18;
      int age_q_max = 100;
      // Qualified is removed for ages below 18 or above 100.
      if( ( AgeStart < age_q_min ) || ( AgeStart > age_q_max ) )
        c_flag &= ~0x2;

      // A flag of 0 leaves both buttons disabled; for example, a Type() table allowing only
      // qualified, with AgeStart 16, leaves neither type enabled.
      switch( c_flag )
      {
        case 1 :
          RadioType0.Enabled = true;
          break;
        case 2 :
          RadioType1.Enabled = true;
          break;
        case 3 :
          RadioType0.Enabled = true;
          RadioType1.Enabled = true;
          break;
      }

      // The earlier type is applied again over the buttons that are now enabled.
      RadioSetType( curr );
    }

    /* ---------------------------------------------------------
       ResolveClientDOB
     * --------------------------------------------------------- */
    private void ResolveClientDOB()
    {
      /* ----------------------------------
         DESCRIPTION:
         Entry points:
            1.) onCheckChanged()
            2.) FormLoad()
            3.) ArgImport()
         ---------------------------------- */

      /* CONTROL VALUES
         ---------------------------------- */
      bool use_date, use_text;
      if( CheckClientDOB.Checked )
      {
        use_date = true;
        use_text = false;
      } 
      else
      {
        use_date = false;
        use_text = true;
      }

      /* ENABLE CONTROLS
         ---------------------------------- */
      DateClientDOB.Enabled = use_date;
      TextClientAge.Enabled = use_text;

      /* SYNC CONTROLS
         ---------------------------------- */
      if( !use_date )
      {
        // The date control is muted while the typed age is used.
        DateClientDOB.Mute = true;
        // EventNewAge, which rebuilds the product list, runs only when TheAge reports a change.
        if( TheAge.Changed( TextForm.GetInt32( TextClientAge.Text ) ) )
          EventNewAge();
      }
      else
      {
        DateClientDOB.Mute = false;
        if( TheAge.Changed( DateClientDOB.Value ) )
        {
          // A date-driven change also rewrites the age box with the last-birthday age, so both
          // controls agree.
          TextClientAge.Text = TextForm.SetInteger( TheAge.AgeLast );
          EventNewAge();
        }
      }
    }

    /* ---------------------------------------------------------
       ResolveWithType
     * --------------------------------------------------------- */
    private void ResolveWithType()
    {
      /* ------------------
         DESCRIPTION:
         H)  Withdrawal Amount
            Fixed Amount::	TextWith = editable, valued.
            Interest Only::	TextWith = readonly, must view.
            Free Withdrawal::	TextWith = readonly, must view.
            RMD 100%:		TextWith = readonly, blank.
         ------------------ */

      decimal v = new decimal(0);
      // u enables the view button and m the find button. Amount keeps 0 with both; Interest and
      // Free store -1 with view only; RMD stores -1 with neither; a null or unknown type keeps 0
      // with neither.
      bool u = false;
      bool m = false;
      object mode = DropPull( DropWithType );
      if( mode != null )
      {
        switch( mode.ToString() )
        {
          case "Amount" :
            u = true;
            m = true;
            break;

          case "Interest" :
          case "Free" :
            v = new decimal(-1);
            u = true;
            break;

          case "RMD" :
            v = new decimal(-1);
            break;
        }
      }

      int i;
      // Every entry gets the same value, so ShowArrayMW then shows one uniform amount, for example
      // $0.00 for Amount.
      for( i=0 ; i<100 ; i++ )
        ModalWithdrawals[i] = v;
      ShowArrayMW();
      NoValue();

      PushFindWith.Enabled = m;
      PushViewWith.Enabled = u;
    }

    /* ---------------------------------------------------------
       ResolveIncome
     * --------------------------------------------------------- */
    private void ResolveIncome()
    {
      /* ----------------------------------
         DESCRIPTION:
         Rider xor Annuity.
         ---------------------------------- */
      if( ListRider.Count == 0 )
      {
        // A choice with nothing to offer is unchecked as well as disabled, so the rider and
        // annuity panels below turn off with it.
        RadioIncRider.Checked = false;
        RadioIncRider.Enabled = false;
      }
      else
        RadioIncRider.Enabled = true;

      if( ListAnn.Count == 0 )
      {
        RadioIncAnn.Checked = false;
        RadioIncAnn.Enabled = false;
      }
      else
        RadioIncAnn.Enabled = true;

      // The current income choice is applied again after the enable states change.
      RadioSetInc( RadioGetInc() );

      // The rider panel is resolved before the annuity panel.
      ResolveIncRider();
      ResolveIncAnn();
    }

    /* ---------------------------------------------------------
       ResolveIncRider
     * --------------------------------------------------------- */
    private void ResolveIncRider()
    {
      /* ----------------------------------
         DESCRIPTION:
         Rider Panel Enable xor Disable.
         ---------------------------------- */
      if( RadioIncRider.Checked )
      {
        PanelRider.Enabled = true;
        RiderItemFill();
      } 
      else
      {
        // Emptying the dropdown leaves no selection, so ResolveRiderItem clears the rider age,
        // year and option controls.
        DropRiderItem.Items.Clear();
        PanelRider.Enabled = false;
      }

      ResolveRiderItem();
    }

    /* ---------------------------------------------------------
       ResolveIncAnn
     * --------------------------------------------------------- */
    private void ResolveIncAnn()
    {
      /* ----------------------------------
         DESCRIPTION:
         Annuity Panel Enable xor Disable.
         ---------------------------------- */
      if( RadioIncAnn.Checked )
      {
        PanelAnn.Enabled = true;
      }
      else
      {
        PanelAnn.Enabled = false;
      }

      // ResolveAnnItem runs whether the annuity panel was just enabled or disabled.
      ResolveAnnItem();
    }

    /* ---------------------------------------------------------
       ResolveRiderItem
     * --------------------------------------------------------- */
    private void ResolveRiderItem()
    {
      /* ----------------------------------
         DESCRIPTION:
         Resolve single rider.
         ---------------------------------- */
      if( DropRiderItem.SelectedIndex != -1 )
      {
        // The dropdown index is used directly as the ListRider index, so the dropdown items must
        // be in ListRider order.
        Packet rider = (Packet)ListRider[DropRiderItem.SelectedIndex];
        ResolveRiderAge( rider );
        ResolveRiderOption( rider );
      }
      else
      {
        // With no rider selected, the year-zero box is hidden and the age, year and option
        // controls are emptied or disabled.
        CheckRiderNow.Checked = false;
        CheckRiderNow.Enabled = false;
        CheckRiderNow.Visible = false;

        DropRiderAge.Items.Clear();
        DropRiderYear.Items.Clear();

        RiderClear( RiderControl() );
      }

      ResolveRiderSpouse();
    }

    /* ---------------------------------------------------------
       ResolveRiderAge
     * --------------------------------------------------------- */
    private void ResolveRiderAge( Packet p )
    {
      // The year-zero box is shown only for riders whose packet allows it; otherwise it is also
      // unchecked, so ResolveRiderNow fills the age list.
      if( p.GetBoolean( "CanYearZero" ) )
			{
        CheckRiderNow.Visible = true;
        CheckRiderNow.Enabled = true;
			}
      else
			{
        CheckRiderNow.Checked = false;
        CheckRiderNow.Enabled = false;
        CheckRiderNow.Visible = false;
			}
      ResolveRiderNow( p );
    }

    /* ---------------------------------------------------------
       ResolveRiderNow
     * --------------------------------------------------------- */
    private void ResolveRiderNow( Packet p )
    {
      bool now = CheckRiderNow.Checked;
      // Electing at year zero empties and disables the age and year choices; otherwise they are
      // enabled and refilled from the rider packet.
      if( now )
      {
        DropRiderAge.Items.Clear();
        DropRiderYear.Items.Clear();

        LabelRiderAge.Enabled = false;
        LabelRiderYear.Enabled = false;
        DropRiderAge.Enabled = false;
        DropRiderYear.Enabled = false;
      }
      else
      {
        LabelRiderAge.Enabled = true;
        LabelRiderYear.Enabled = true;
        DropRiderAge.Enabled = true;
        DropRiderYear.Enabled = true;

        RiderAgeFill( p );
      }
    }

    /* ---------------------------------------------------------
       ResolveRiderOption
     * --------------------------------------------------------- */
    private void ResolveRiderOption( Packet p )
    {
      string[] option = (string[])p["Option"];
      ArrayList control = RiderControl();
      // The current option is read before the loop can uncheck it, so RadioNameTagSet can restore
      // it when still allowed.
      string current = RadioNameTagGet( control );

      int i, count;
      count = control.Count;
      for( i=0 ; i<count ; i++ )
      {
        RadioButton temp = (RadioButton)control[i];
        bool enable = false;
        // An empty option list enables all three buttons; otherwise, for a list of A and C, only
        // the buttons tagged A and C stay enabled.
        if( option.Length == 0 )
        {
          enable = true;
        }
        else
        {
          for( int n=0 ; n<option.Length ; n++ )
            if( String.Compare( (string)temp.Tag, option[n], true ) == 0 )
            {
              enable = true;
              break;
            }
        }

        if( enable )
        {
          temp.Enabled = true;
        } 
        else
        {
          temp.Checked = false;
          temp.Enabled = false;
        }
      }
      // Restores the earlier option if its button is still enabled, otherwise checks the first
      // enabled button.
      RadioNameTagSet( control, current );
    }
  }
}
