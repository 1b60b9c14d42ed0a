/*
 * Plain data holder for a template's title, author, dates, counts and page size, whose constructor
 * gives every reference field a non-null starting value.
 */
using System;

using Library;

namespace Library {
	public class TemplateInfo {
		// Fields
		public	string		Title;
		public	string		Author;
		public	string		Company;
		public	Packet		Comments;
		public	DateTime	DateCreated;
		public	DateTime	DateRevised;
		public	int			Revision;
		public	int			NumPages;
		public	int			NumWords;
		public	int			NumChars;
		public	int			PageXSize;
		public	int			PageYSize;
		
		// Constructor
		public TemplateInfo() {
			// Initialize Fields
			Title		= string.Empty;
			Author		= string.Empty;
			Company		= string.Empty;
			Comments	= new Packet();
			// DateTime.Now is read twice, so both timestamps are local time and may differ
			// slightly.
			DateCreated	= DateTime.Now;
			DateRevised	= DateTime.Now;
			Revision	= 0;
			NumPages	= 0;
			NumWords	= 0;
			NumChars	= 0;
			// Page sizes get fixed non-zero defaults, while revision and counts start at zero.
			PageXSize	= 12240;
			PageYSize	= 15840;
		}
	} // End Class TemplateInfo
} // End Namespace Library
