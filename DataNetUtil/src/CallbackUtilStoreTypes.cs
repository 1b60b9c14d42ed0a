/*
 * Delegate types that let utility code reach a data store through callbacks: system notes as XML,
 * a table by name, a query list, and the reading, writing, inserting, updating, deleting or
 * undeleting of a table.
 */
using System.Xml;
using System.Collections;

namespace DataNetUtil
{
	////////////////////////////////////////////////
	// CALLBACK FUNCTIONS
	////////////////////////////////////////////////
	
	public delegate System.Xml.XmlDocument CallbackUtilStoreSysNotes(string name);
	public delegate Library.TableBasic CallbackUtilStoreGetTable (string name);
	public delegate System.Collections.ArrayList CallbackUtilStoreQuery (System.Collections.ArrayList q_list);
	/// <summary>
	/// Delete, undelete, write and insert also take a signature and a reason string, while update
	/// and read take only the table.
	/// </summary>
	public delegate bool CallbackUtilStoreDelete (Library.TableBasic t, string the_signature, string the_reason);
	public delegate bool CallbackUtilStoreUndelete (Library.TableBasic t, string the_signature, string the_reason);
	public delegate bool CallbackUtilStoreWrite (Library.TableBasic t, string the_signature, string the_reason);
	public delegate bool CallbackUtilStoreUpdate (Library.TableBasic t);
	public delegate void CallbackUtilStoreInsert (Library.TableBasic t, string the_signature, string the_reason);
	public delegate void CallbackUtilStoreRead (Library.TableBasic t);
}
