/*
 * Prints a proposal onto a shared Canvas. DoPrint gathers client, agent, company and proposal
 * values from the profile and the four packets, extracts an RTF template from the resource store
 * into a temp file, and fills its tokens. It then runs the template's logic and substitutions and
 * draws the template on pages after those the canvas already holds. A final pass stamps a header,
 * footer and "Page x of y" on each report page. The page fields are set during this call and drive
 * the numbering loop.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using Library;

namespace AnnOptionPrint
{
	public class AnnOptionPrint : ProdPrint
	{
		/// <summary>
		/// Filled at the start of DoPrint and read again by the header and footer loop.
		/// </summary>
		private string NameCompany,NameProduct,NameAgent,NameClient,PropDate,PropVersion,CompIndex,ProdIndex;
		private int Type;
		private string FormNumber;
		private string StateCode;
		private string StateName;
		/// <summary>
		/// PagePre counts leading pages left unnumbered, with the cover page adding one. PagePost
		/// stays 0 here, so the numbered range runs to the last drawn page.
		/// </summary>
		private int PageFrom,PageTo,PagePre,PagePost;
		/// <summary>
		/// VNum is first read from assembly info, then overwritten with "1". The logic version, not
		/// the assembly version, therefore feeds the proposal version string.
		/// </summary>
		public AnnOptionPrint()
		{
			AssemblyInfo TheInfo=new AssemblyInfo();
			VNum=TheInfo.Version.ToString();
			Comment=TheInfo.Description;
			RPath=TheInfo.RPath;
			VNum="1"; // override if changing logic
		}

		public override void DoPrint(ProdProfile Profile,Packet DataPerson,Packet DataIn,Packet DataOut,Packet DataOption,Canvas TheCanvas)
		{
			int Cnt,Cnt2;
			// Indexed by Type and ClientSex as read. Values other than 0 or 1 throw when the
			// tokens are substituted.
			string[] TypeNames={"Non-Qualified",	"Qualified"};
			string[] NameSex={"Male","Female"};
            
			ArrayList TempFiles=new ArrayList();
			// Reset on each call because the fields outlive a single print.
			PagePre=0; PagePost=0;

			NameCompany=Profile.GetString("Company().Name");
			NameProduct=Profile.GetString("Name");
			NameAgent=DataPerson.GetString("AgentName");
			NameClient=DataPerson.GetString("ClientName");
			PropDate=DataIn.GetDateTime("DateOfProposal").ToString("MMMM d, yyyy");
			CompIndex=Profile.GetString("Company");
			ProdIndex=Profile.GetString("Index");
			StateCode=DataIn.GetString("PropStateCode").Trim().ToUpper();
			StateName=DataIn.GetString("PropStateName");
			Type=DataIn.GetInt32("Type");
			FormNumber=Profile.GetString("FormNumber().Text");

			// Setup templates and resource file
			Template TFile=new Template();
			ResLoad TheRes=new ResLoad();
			string TFRes="AnnOptionPrint.NETRes";
			string TFName=Path.GetTempFileName(); TempFiles.Add(TFName);
			// Builds the template name from RPath, the resource bundle, the profile's FileText,
			// "Default" and ".RTF". Extract copies that template into the temp file, so FileRead
			// can parse it and expose its page size and comments.
			string TFDefault=ResResolve.FileName(RPath,TFRes,Profile.GetString("FileText"),"Default",".RTF");
			TheRes.Extract(TFDefault,TFName);
			TemplateInfo TFInfo=TFile.FileRead(TFName);

			// Set version
			string VString=string.Empty;
			if(TFInfo.Comments.TestValue("VNum")) VString="."+TFInfo.Comments.GetString("VNum");
			PropVersion=DataIn.GetString("Version")+"."+DataOut.GetString("Version")+"."+VNum+VString;
			if(DataIn.TestValue("StampOutput")) PropVersion=DataIn.GetString("StampOutput");

			// Replace template variables
			TFile.SubToken("$CNameFirst",	DataPerson.GetString("ClientNameFirst"));
			TFile.SubToken("$CNameMiddle",	DataPerson.GetString("ClientNameMiddle"));
			TFile.SubToken("$CNameLast",	DataPerson.GetString("ClientNameLast"));
			TFile.SubToken("$CName",		DataPerson.GetString("ClientName"));
			TFile.SubToken("$CAddress",		DataPerson.GetString("ClientAddress"));
			TFile.SubToken("$CCity",		DataPerson.GetString("ClientCity"));
			TFile.SubToken("$CStateCode",	DataPerson.GetString("ClientStateCode"));
			TFile.SubToken("$CStateName",	DataPerson.GetString("ClientStateName"));
			TFile.SubToken("$CZip",			DataPerson.GetString("ClientZip"));
			TFile.SubToken("$CDOB",			DataPerson.GetDateTime("ClientDOB").ToString("MMMM d, yyyy"));
			TFile.SubToken("$CAge",			DataPerson.GetInt32("ClientAge").ToString());
			TFile.SubToken("$CSex",			NameSex[DataPerson.GetInt32("ClientSex")]);

			TFile.SubToken("$ANameFirst",	DataPerson.GetString("AgentNameFirst"));
			TFile.SubToken("$ANameMiddle",	DataPerson.GetString("AgentNameMiddle"));
			TFile.SubToken("$ANameLast",	DataPerson.GetString("AgentNameLast"));
			TFile.SubToken("$AName",		DataPerson.GetString("AgentName"));
			TFile.SubToken("$AAgency",		DataPerson.GetString("AgentAgency"));
			TFile.SubToken("$AAddress",		DataPerson.GetString("AgentAddress"));
			TFile.SubToken("$ACity",		DataPerson.GetString("AgentCity"));
			TFile.SubToken("$AStateCode",	DataPerson.GetString("AgentStateCode"));
			TFile.SubToken("$AStateName",	DataPerson.GetString("AgentStateName"));
			TFile.SubToken("$AZip",			DataPerson.GetString("AgentZip"));
			TFile.SubToken("$APhone",		DataPerson.GetString("AgentPhone"));
			string TempL=DataPerson.GetString("AgentLicense");
			// $ALicense is only substituted when a license exists; otherwise the token is left as
			// the template has it.
			if(TempL.Length>0) TFile.SubToken("$ALicense",TempL);
			// Removes the token named after the profile's company index.
			TFile.SubToken("$"+Profile.GetString("Company"),string.Empty);

			string CompanyName=Profile.GetString("Company().Name");
			string CompanyAddress=Profile.GetString("Company().Address");
			string CompanyLocale=Profile.GetString("Company().Locale");
			string CompanyPhone=Profile.GetString("Company().Phone");
			TFile.SubToken("$CompanyName",CompanyName);
			TFile.SubToken("$CompanyAddress",CompanyAddress);
			TFile.SubToken("$CompanyLocale",CompanyLocale);
			TFile.SubToken("$CompanyPhone",CompanyPhone);

			TFile.SubToken("$ProposalDate",PropDate);
			TFile.SubToken("$ProposalVersion",PropVersion);
			TFile.SubToken("$PStateCode",StateCode);
			TFile.SubToken("$PStateName",StateName);
			TFile.SubToken("$ProductName",NameProduct);
			TFile.SubToken("$ProductForm",string.Empty);
			TFile.SubToken("$PolicyType",TypeNames[Type]);
			int WhatEmit=0;
			// The cover page is counted in PagePre so that it stays out of the page numbering.
			if(DataOption.GetInt32("PageCover")==1) { WhatEmit=1; TFile.SubToken("$PageCover",""); PagePre+=1; }
			if(DataOption.GetInt32("PageLedger")==1) { WhatEmit=1; TFile.SubToken("$PageReport",""); }
			// At least one of PageCover or PageLedger must be 1. Otherwise the template would
			// produce nothing, so printing stops here.
			if(WhatEmit==0) throw(new Exception("Empty output (\"Page...\" indicators all off)"));

			// Logic template
			TFile.SubToken("$FilePath",CanvasEscape.Out(RPath).Replace(@"\",@"\\"));
			// Every token, including the $FilePath just set, is registered before DoLogic and
			// DoSub run in this order.
			TFile.DoLogic();

			// Template subsitutions
			TFile.DoSub();

			// Build and embed a table
			TFile.TableClear();

			string AnnDescription="";

			// The table is cleared and then filled from an empty description.
			TFile.DoTable(AnnDescription);

			// Reset Canvas for my use
			PageFrom=TheCanvas.PageTotal; PageFrom+=1;
			// Drawing starts on the page after those already on the canvas. For example, a canvas
			// holding 4 pages gives PageFrom 5.
			TheCanvas.PageNumber=PageFrom;
			TheCanvas.SetPageSize(PageFrom,new Size(TFInfo.PageXSize,TFInfo.PageYSize));
			TheCanvas.MarginTop=1440; TheCanvas.MarginBottom=1440;
			TheCanvas.MarginLeft=1440; TheCanvas.MarginRight=1440;
			TheCanvas.MarginIndent=0;

			// Process template
			TFile.ToCanvas(TheCanvas);
			// PageTo is the last page the template produced.
			PageTo=TheCanvas.PageTotal;

			// Add page numbers
			TheCanvas.MarginTop=0; TheCanvas.MarginBottom=0;
			TheCanvas.FontName="Times New Roman"; TheCanvas.FontSize=11;
			TheCanvas.FontBold=false; TheCanvas.FontUnder=false; TheCanvas.FontItalic=false;
			// Margins are zeroed first, so the header and footer below can sit at fixed CursorY
			// positions outside the body margins.
			TheCanvas.Justify=1;
			
			// Number of pages of report
			Cnt=PageTo-PagePost-(PageFrom+PagePre)+1;
			// Cnt is the number of report pages. For example, PageFrom 5, PageTo 9, PagePre 1 and
			// PagePost 0 give 9-0-(5+1)+1 = 4, so canvas pages 6 to 9 are stamped.
			for(Cnt2=0;Cnt2<Cnt;Cnt2++)
			{
				TheCanvas.PageNumber=PageFrom+PagePre+Cnt2;

				// The header is placed at CursorY 300 and the footer block at CursorY 13320, on
				// each page.
				TheCanvas.CursorY=300;
				TheCanvas.NewParagraph();
				TheCanvas.FontSize=14;
				TheCanvas.PutText(NameCompany);
				TheCanvas.NewParagraph();

				TheCanvas.CursorY+=40;
				TheCanvas.FontSize=12;
				TheCanvas.PutText(NameProduct);
				TheCanvas.NewParagraph();
				TheCanvas.FontSize=10;
				TheCanvas.PutText("Contract Form #"+FormNumber);
				TheCanvas.NewParagraph();

				TheCanvas.CursorY=13320;
				TheCanvas.FontSize=10;
				TheCanvas.NewParagraph();
				TheCanvas.PutText(CompanyName);
				TheCanvas.NewParagraph();
				TheCanvas.PutText(CompanyAddress);
				TheCanvas.NewParagraph();
				TheCanvas.PutText(CompanyLocale);
				TheCanvas.NewParagraph();
				TheCanvas.PutText(CompanyPhone);
				TheCanvas.NewParagraph();

				TheCanvas.CursorY+=80;
				TheCanvas.FontSize=11;
				TheCanvas.FontItalic=true;
				TheCanvas.PutText("This illustration is not complete without all pages.");
				TheCanvas.FontItalic=false;
				TheCanvas.NewParagraph();
				// Report pages are numbered from 1 using Cnt2+1, not the canvas page number. This
				// keeps the count right when other pages come before them.
				TheCanvas.PutText(PropDate+", Version "+PropVersion+", Page "+(Cnt2+1)+" of "+Cnt);
				TheCanvas.NewParagraph();
			}

			// Delete temp files
			Cnt=TempFiles.Count;
			// Removes the extracted template file once drawing is finished.
			for(Cnt2=0;Cnt2<Cnt;Cnt2++)
				File.Delete((string)TempFiles[Cnt2]);
		}
	}
}
