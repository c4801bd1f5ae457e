using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Microsoft.Win32;

using CyvoLix;

namespace TortaVik
{
	/// <summary>
	/// EPRegistry exposes the registry as objects. Use this to read or write registry keys and values.
	/// </summary>
	/// <remarks>The registry object in the registry is defined by multiple properties. These properties are root key and key name.</remarks>
	[Serializable]
	public class EPRegistry: IPerformer, Iepid, IProperties, ISerializable, IUIResource
	{
		/// <summary>
		/// Sets the type name, description, methods, events, text bundles and default image before
		/// the first instance is made.
		/// </summary>
		static EPRegistry()
		{
			TYPENAME = "Registry";
			sDesc = "Exposes the registry as objects. Use this to read or write registry keys and values.";
			eventCount = 1;
			EventNames = new string[eventCount];
			EventDescs = new string[eventCount];
			objMethods = new clsMethod[MethodCount];
			PROPNames = new string[PropertyCount];
			PROPDescs = new string[PropertyCount];
			initMethodEventNames();
			initPropertyNames();
			InitUIRes();
			DefImg = (Image)new System.Resources.ResourceManager(typeof(FRMRES)).GetObject("picReg.Image");
		}
		/// <summary>
		/// Constructs an empty registry object.
		/// </summary>		
		public EPRegistry()
		{
			// Property descriptors are created before the events table is filled; both must exist
			// before any property is read or changed.
			Init();
		}

		private void Init()
		{
			initPropertyTypes();
			initEvents();
		}
		/// <summary>
		/// Indicates whether OnDeserialize() has been called or not. This field is used internally. DO NOT try to use it.
		/// </summary>
		private bool bLoaded = false;
		/// <summary>
		/// Releases object references.
		/// </summary>
		private void closeKey()
		{
			if (regKey != null) 
			{
				// When RootKey is empty, regKey can be the very same object as regRoot, a
				// predefined hive. Closing it here would also invalidate the root handle.
				if (regKey != regRoot) 
					regKey.Close();
				regKey = null;
				valueNames = null;
			}
		}

		/// <summary>
		/// After calling this function all handles to the registry are closed.
		/// </summary>
		private void cleanup()
		{
			closeKey();
			if (regRoot != null) 
			{
				regRoot.Close();
				regRoot = null;
				subKeys = null;
			}
		}
		/// <summary>
		/// Powers up the registry handle.
		/// </summary>
		private void openRootKey()
		{
			// Any previously open root and current key are released before the root is rebuilt
			// from Registry, RootKey and ReadOnly.
			cleanup();

			RegistryKey hKey = null;
			enumRegistry hReg = PropRegistry.ToRegistry(propDescs[ID_Registry].objProperty.getCoreValue());

			switch (hReg)
			{
				case enumRegistry.HKEY_CLASSES_ROOT:	hKey = Registry.ClassesRoot;		break;
				case enumRegistry.HKEY_CURRENT_CONFIG:	hKey = Registry.CurrentConfig;		break;
				case enumRegistry.HKEY_CURRENT_USER:	hKey = Registry.CurrentUser;		break;
				case enumRegistry.HKEY_DYN_DATA:		hKey = Registry.DynData;			break;
				case enumRegistry.HKEY_LOCAL_MACHINE:	hKey = Registry.LocalMachine;		break;
				case enumRegistry.HKEY_PERFORMANCE_DATA:hKey = Registry.PerformanceData;	break;
				case enumRegistry.HKEY_USERS:			hKey = Registry.Users;				break;
				default:break;
			}

			string sSubKey = clsProperty.ToString(propDescs[ID_RootKey].objProperty.getCoreValue());
			sSubKey = sSubKey.Trim();
			// Leading and trailing backslashes and blanks are removed, so " \Software\X\ " becomes
			// "Software\X". An all-backslash value ends up empty and selects the hive itself.
			while(sSubKey.Length > 0 && sSubKey[0] == '\\')
				sSubKey = sSubKey.Substring(1).Trim();

			while(sSubKey.Length > 0 && sSubKey[ sSubKey.Length-1 ] == '\\')
			{
				sSubKey = sSubKey.Substring(0, sSubKey.Length-1).Trim();
			}
			if (sSubKey.Length > 0)
			{
				bool bReadOnly = clsProperty.ToBool(propDescs[ID_ReadOnly].objProperty.getCoreValue());
				try
				{
					// The key is opened writable unless ReadOnly is set. If that open throws, for
					// example for lack of write permission, a read-only open is tried instead. If
					// that also fails, regRoot stays null and every later action does nothing.
					regRoot = hKey.OpenSubKey(sSubKey, !bReadOnly);
				}
				catch
				{
					if (!bReadOnly)
					{
						try 
						{ 
							regRoot = hKey.OpenSubKey(sSubKey, false); 
						}
						catch{}
					}
				}
			}
			else
				regRoot = hKey;
			if (regRoot != null) 
			{
				// Outside a search, subKeys holds only the immediate child names of the root, and
				// KeyIndex is reset to the first of them.
				string[] names = regRoot.GetSubKeyNames();
				subKeys = new ArrayList(names);
				propDescs[ID_KeyIndex].objProperty.setProperty(0);
			}
		}
		/// <summary>
		/// Get the number of sub keys under the currently selected key.
		/// </summary>
		private int subKeyCount
		{
			get 
			{
				if (regRoot != null && subKeys != null) 
					return subKeys.Count;
				else 
					return 0;
			}
		}
		/// <summary>
		/// Sets up the currently selected key.
		/// </summary>
		private void openKey()
		{
			if (regRoot != null)
			{
				// Reading through the indexer rather than propDescs[ID_CurrentKey] makes CurrentKey refresh
				// from KeyIndex and subKeys first. A manually typed CurrentKey is only used while
				// KeyIndex is out of range.
				string sKey = clsProperty.ToString(this[ID_CurrentKey].objProperty.getCoreValue());
				sKey = sKey.Trim();
				// Search results are stored as "\A\B", so leading backslashes are stripped to make
				// the path relative to regRoot. For example, "\Software\Foo\" becomes
				// "Software\Foo".
				while(sKey.Length > 0 && sKey[0] == '\\')
					sKey = sKey.Substring(1);
				while(sKey.Length > 0 && sKey[ sKey.Length-1 ] == '\\')
				{
					sKey = sKey.Substring(0, sKey.Length-1);
				}
				if (sKey.Length > 0)
				{
					bool bReadOnly = clsProperty.ToBool(propDescs[ID_ReadOnly].objProperty.getCoreValue());
					try
					{
						// The same writable-then-read-only fallback as for the root key. A null
						// result leaves no current key and no value list.
						regKey = regRoot.OpenSubKey(sKey, !bReadOnly);
					}
					catch
					{
						if (!bReadOnly)
						{
							try 
							{ 
								regKey = regRoot.OpenSubKey(sKey, false); 
							}
							catch 
							{
								regKey = null;
							}
						}
					}
				}
				else
					regKey = regRoot;
				if (regKey != null) 
				{
					// valueNames is the list that ValueIndex, ValueName and ValueCount refer to.
					// ValueIndex is reset to its first entry.
					valueNames = regKey.GetValueNames();
					propDescs[ID_ValueIndex].objProperty.setProperty(0);
				} 
			}
		}
		/// <summary>
		/// Get the number of values under the currently selected key.
		/// </summary>
		private int getValueCount()
		{
			if (regKey != null && valueNames != null)
				return valueNames.Length;
			else 
				return 0;
		}
		/// <summary>
		/// Get the value for the value name specified in property ValueName.
		/// </summary>
		/// <returns>Same as C# resgitry API.</returns>
		private object getCurrentValue()
		{
			if (regKey != null) 
			{
				// Going through the indexer refreshes ValueName from ValueIndex before the value
				// is read. An empty name reads the key's default value.
				string sName = clsProperty.ToString(this[ID_ValueName].objProperty.getCoreValue());
				return regKey.GetValue(sName);
			}
			else 
				return null;
		}

		/// <summary>
		/// C# version of DistrbutionFiles(). 
		/// </summary>
		/// <remarks>This function returns empty string.</remarks>
		/// <returns>A string.</returns>
		public string DistributionFiles()
		{
			return "";
		}
		/// <summary>
		/// Search keys under the currently selected root key.
		/// The key to search is determined by the properties SearchKey and SearchType. 
		/// If the search key is an exact-match, then only one entry is returned if a matched key is found. 
		/// If it is a partial-match, multiple keys will be found.
		/// The properties which control the search results can be changed.
		/// If a key or a value is open or selected it will be automatically closed when Search is clicked.
		/// Results of the search can be accessed through properties KeyCount and KeyIndex.
		/// </summary>
		private void search()
		{
			// The cancel flag and the Canceled property are cleared at the start of each search,
			// so a previous Cancel does not abort this one.
			bCancel = false;
			propDescs[ID_Canceled].objProperty.setProperty(false);
			// The current key is closed because subKeys is about to be replaced. Otherwise regKey
			// would belong to an entry that no longer exists in the results.
			closeKey();
			if (regRoot != null)
			{
				sSearch = clsProperty.ToString(propDescs[ID_SearchKey].objProperty.getCoreValue());
				if (sSearch.Length > 0)
				{
					// The search string is upper-cased once, so the partial match can compare it
					// against upper-cased key names.
					sSearch = sSearch.ToUpper();
					searchType = PropSearchType.ToSearchType(propDescs[ID_SearchType].objProperty.getCoreValue());
					bIncludeSubKeys = clsProperty.ToBool(propDescs[ID_IncludeSub].objProperty.getCoreValue());

					// The search results replace the plain child list. Each entry is a path
					// relative to the root that begins with a backslash, such as "\Software\Foo".
					subKeys = new ArrayList();
					searchkeys(regRoot, "");
					// SearchEnd is raised whether the search completed or was cancelled; the
					// Canceled property tells the two apart.
					eSearchEnd.epHandler(this, null);
				}
			}
		}
		/// <summary>
		/// A recursive function for Search().
		/// </summary>
		/// <param name="key">The RegistryKey handle. When this function is called first time, this the RootKey handle.</param>
		/// <param name="baseName">The name of the RegistryKey. This is a path of where RegistryKey key is, relative to RootKey.</param>
		private void searchkeys(RegistryKey key, string baseName)
		{
			// Checking at entry stops the recursion from descending further once Cancel has been
			// requested.
			if (bCancel) 
			{
				propDescs[ID_Canceled].objProperty.setProperty(true);
				return;
			}
			string[] names = key.GetSubKeyNames();
			if (names != null) 
			{
				for(int i=0; i<names.Length; ++i)
				{
						if (searchType == enumSearchType.FullMatch)
						{
							// The comparison ignores case, so "run" matches "Run".
							if (String.Compare(names[i], sSearch, true) == 0)
								subKeys.Add(baseName + "\\" + names[i]);
						}
						else
						{
							if (names[i].ToUpper().IndexOf(sSearch) >= 0)
								subKeys.Add(baseName + "\\" + names[i]);
						}
					// Pumping messages here is what lets a Cancel action, or other UI events, run
					// while the search is in progress. Those handlers may re-enter this object.
					Application.DoEvents();
					if (bCancel) 
					{
						propDescs[ID_Canceled].objProperty.setProperty(true);
						break;
					}
					// Recursion depth equals the depth of the key tree below the root.
					if (bIncludeSubKeys) 
					{
						try
						{
							// Any failure opening or reading a subkey, such as access denied or a
							// key that has vanished, silently skips that branch only.
							RegistryKey subkey = key.OpenSubKey(names[i], false);
							searchkeys(subkey, baseName + "\\" + names[i]);
						}
						catch{}
					}
				}
			}
			// closes sub key while maintains the root key open
			if (key != regRoot)
				key.Close();
		}

		/// <summary>
		/// Creates an new key under currently selected root key.
		/// </summary>
		/// <param name="s">The name of the new key. </param>
		private void createKey(string s)
		{
			if (regRoot != null) 
			{
				// After creation, subKeys is rebuilt from the root's children, which discards any
				// search results. KeyIndex is left unchanged.
				regRoot.CreateSubKey(s).Close();
				string[] names = regRoot.GetSubKeyNames();
				subKeys = new ArrayList(names);
			}
		}
		/// <summary>
		/// Creates a sub key under currently selected key.
		/// </summary>
		/// <param name="s">The name of the new key.</param>
		private void createSubKey(string s)
		{
			if (regKey != null) 
				regKey.CreateSubKey(s).Close();
		}
		/// <summary>
		/// Delete the currently selected key.
		/// </summary>
		private void deleteKey()
		{
			// The current key is closed first so that no handle is held on the key being deleted.
			// With false as the second argument, a missing key is not an error, but .NET throws if
			// the key still has subkeys. That exception is reported by DO.
			closeKey();
			if (regRoot != null) 
			{
				string sKey = clsProperty.ToString(this[ID_CurrentKey].objProperty.getCoreValue());
				// A search result such as "\A\B" is made relative to regRoot, as in openKey.
				while(sKey.Length > 0 && sKey[0] == '\\')
					sKey = sKey.Substring(1);
				regRoot.DeleteSubKey(sKey, false);
				string[] names = regRoot.GetSubKeyNames();
				subKeys = new ArrayList(names);
			}
		}
		/// <summary>
		/// Delete the currently selected key and also delete the sub-keys of the key.
		/// </summary>
		private void deleteKeyTree()
		{
			closeKey();
			if (regRoot != null) 
			{
				string sKey = clsProperty.ToString(this[ID_CurrentKey].objProperty.getCoreValue());
				while(sKey.Length > 0 && sKey[0] == '\\')
					sKey = sKey.Substring(1);
				// This removes the key together with all its descendants; subKeys is then rebuilt
				// from the root's remaining children.
				regRoot.DeleteSubKeyTree(sKey);
				string[] names = regRoot.GetSubKeyNames();
				subKeys = new ArrayList(names);
			}
		}
		/// <summary>
		/// This function executes a set of action objects for each key in the search result.
		/// </summary>
		/// <param name="acts">It specifies actions to be performed.</param>
		protected void BatchExeKey(clsPerformerActions acts, object sender, EPSTDEventArgs e)
		{
			if (regRoot != null && subKeys != null && clsAppGlobals.OnLoadEventHandler != null)
			{
				clsTask task = clsAppGlobals.OnLoadEventHandler(!acts.bIsTask, acts.ActionID);
				if (task != null)
				{
					// The count is captured once. Each pass selects key i through KeyIndex and
					// opens it, so the actions see it as CurrentKey.
					int n = subKeys.Count;
					for(int i=0; i<n; ++i)
					{
						closeKey();
						propDescs[ID_KeyIndex].objProperty.setProperty(i);
						openKey();
						// Yields the rest of the time slice between iterations.
						Thread.Sleep(0);
						clsTask.OnExecuteTask(task, sender, e, e.EventID, null);
					}
				}
			}
		}
		/// <summary>
		/// This function executes a  set of action objects for each value under the current key
		/// </summary>
		/// <param name="acts">It specifies actions to be performed.</param>
		protected void BatchExeValue(clsPerformerActions acts, object sender, EPSTDEventArgs e)
		{
			if (regRoot != null && valueNames != null && clsAppGlobals.OnLoadEventHandler != null)
			{
				clsTask task = clsAppGlobals.OnLoadEventHandler(!acts.bIsTask, acts.ActionID);
				if (task != null)
				{
					int n = valueNames.Length;
					for(int i=0; i<n; ++i)
					{
						// Only ValueIndex moves. The value list is the one captured when the key
						// was opened or last searched.
						propDescs[ID_ValueIndex].objProperty.setProperty(i);
						Thread.Sleep(0);
						clsTask.OnExecuteTask(task, sender, e, e.EventID, null);
					}
				}
			}
		}
		/// <summary>
		/// Sets the value for a value name under the currently selected key.
		/// </summary>
		/// <param name="name">The value name.</param>
		/// <param name="v">The value to set.</param>
		/// <remarks>This function is executed when SetValue action is performed.</remarks>
		private void setValue(string name, object v)
		{
			if(regKey != null) 
			{
				regKey.SetValue(name, v);
				// The value list is re-read so that ValueCount includes a newly added name.
				valueNames = regKey.GetValueNames();
			}
		}
		/// <summary>
		/// Delete a value under the currently selected key.
		/// </summary>
		/// <param name="name">The value name to be deleted.</param>
		/// <remarks>This function is performed when DeleteValue action is performed.
		/// <p>Notes: Using this method does not delete all the subkeys and values under the specified key. Use DeleteSubKeyTree(String) if you want to recursively delete a subkey and any child entries.</p></remarks>
		private void deleteValue(string name)
		{
			if (regKey != null) 
			{
				// With false as the second argument, deleting a name that does not exist does not
				// throw.
				regKey.DeleteValue(name, false);
				valueNames = regKey.GetValueNames();
			}
		}
		/// <summary>
		/// Search values under the currently selected key. 
		/// </summary>
		/// <remarks>This function is performed when SearchValue action is performed.
		/// <p>The property SearchValue determines the string to be searched. Property SearchType determines the search type. Property SearchValueType determines whether to search the value name or the value itself.</p></remarks>
		private void searchValue()
		{
			if (regKey != null)
			{
				enumSearchType st = PropSearchType.ToSearchType(propDescs[ID_SearchType].objProperty.getCoreValue());
				enumValueSearchType vt = PropValueSearchType.ToValueSearchType(propDescs[ID_SearchValueType].objProperty.getCoreValue());
				string sSearch = clsProperty.ToString(propDescs[ID_SearchValue].objProperty.getCoreValue());
				if (sSearch.Length > 0)
				{
					ArrayList results = new ArrayList();
					string[] names = regKey.GetValueNames();
					if (names != null && names.Length > 0)
					{
						sSearch = sSearch.ToUpper();
						for(int i=0; i<names.Length; ++i)
						{
							bool bMatch = false;
							if (vt == enumValueSearchType.Name || vt == enumValueSearchType.Both)
							{
								if (st == enumSearchType.FullMatch)
								{
									if (String.Compare(sSearch, names[i], true) == 0)
										bMatch = true;
								}
								else
								{
									if (names[i].ToUpper().IndexOf(sSearch) >= 0)
										bMatch = true;
								}
							}

							if (!bMatch)
							{
								if (vt == enumValueSearchType.Value || vt == enumValueSearchType.Both)
								{
									// Any value type is turned into a string before comparison, so
									// numbers and binary data match on their string form.
									string sVal = clsProperty.ToString(regKey.GetValue(names[i]));
									if (st == enumSearchType.FullMatch)
									{
										if (String.Compare(sSearch, sVal, true) == 0)
											bMatch = true;
									}
									else
									{
										if (sVal.ToUpper().IndexOf(sSearch) >= 0)
											bMatch = true;
									}
								}
							}
							if (bMatch)
								results.Add(names[i]);
						}
					}
					// The filtered names replace the value list, and ValueIndex now indexes this
					// subset. An empty SearchValue, handled below, restores the full list.
					valueNames = (string[]) results.ToArray(typeof(string));
				}
				else 
					valueNames = regKey.GetValueNames();
			}
		}

		#region instance properties 
		/// <summary>
		/// An ArrayList which stores search results.
		/// </summary>
		private ArrayList subKeys = null;
		/// <summary>
		/// A RegistryKey handle pointing to the root key.
		/// </summary>
		private RegistryKey regRoot = null;
		/// <summary>
		/// A RegistryKey handle pointing the key which is currently open.
		/// </summary>
		/// <remarks>This field is always a sub-key of regRoot</remarks>
		private RegistryKey regKey = null;
		/// <summary>
		/// A string array which stores the value names under the currently selected key.
		/// </summary>
		private string[] valueNames = null;
		/// <summary>
		/// The string to search.
		/// </summary>
		private string sSearch = "";
		/// <summary>
		/// Specify how to search for SearchKey.
		/// </summary>
		private enumSearchType searchType = enumSearchType.FullMatch;
		/// <summary>
		/// Specify whether to include sub-keys in the search.
		/// </summary>
		private bool bIncludeSubKeys = true;
		/// <summary>
		/// Set if The cancel action is executed.
		/// </summary>
		private bool bCancel = false;

		
		/// <summary>
		/// The image to be displayed on the tool box. 
		/// </summary>
		private Image instImg = null;
		/// <summary>
		/// Identifier of the parent IPerformerObjects.
		/// </summary>
		private int nParentID = 0;
		/// <summary>
		/// ID property of this object.
		/// </summary>
		private int nID = 0;
		/// <summary>
		/// designer IFrameBase object instance where this performer object is created.
		/// </summary>
        private IEPUIDesigner grpOwner = null;
		/// <summary>
		/// IEvent object conatiner array.
		/// </summary>
		private IEvent[] EPevents = new IEvent[eventCount];
		/// <summary>
		/// Event index for event SearchEnd.
		/// </summary>
		private clsEPEvent eSearchEnd = new clsEPEvent(IDE_SearchEnd);
		/// <summary>
		/// An array which stores clsPropertyDesc instance.
		/// To see how property descriptions are defined go to period section InitPropertyTypes.
		/// </summary>
		private clsPropertyDesc[] propDescs = new clsPropertyDesc[PropertyCount];

		/// <summary>
		/// Indicates whether the performer has been changed since last save.
		/// </summary>
		private bool bDirty = false;
		#endregion
		#region constants for Type
		/// <summary>
		/// Performer version, useful for backward-compatibility.
		/// </summary>
		private const short VERSION = 1;
		
		/// <summary>
		/// Event ID for event SearchEnd.
		/// </summary>
		private const int IDE_SearchEnd = 100;
		#endregion

		#region constants for language independent methods
		/// <summary>
		/// SetProp index.
		/// </summary>
		private const int IDM_SetProp = 0;
		/// <summary>
		/// AssignActs index.
		/// </summary>
		private const int IDM_AssignActs = 1;
		/// <summary>
		/// SearchKey index.
		/// </summary>
		private const int IDM_SearchKey = 2;
		/// <summary>
		/// Cancel index.
		/// </summary>
		private const int IDM_Cancel = 3;
		/// <summary>
		/// CreateKey index.
		/// </summary>
		private const int IDM_CreateKey = 4;
		/// <summary>
		/// CreateSubKey index.
		/// </summary>
		private const int IDM_CreateSubKey = 5;
		/// <summary>
		/// DeleteKey index.
		/// </summary>
		private const int IDM_DeleteKey = 6;
		/// <summary>
		/// DeleteKeyT index.
		/// </summary>
		private const int IDM_DeleteKeyT = 7;
		/// <summary>
		/// NextKey index.
		/// </summary>
		private const int IDM_NextKey = 8;
		/// <summary>
		/// PrevKey index.
		/// </summary>
		private const int IDM_PrevKey = 9;
		/// <summary>
		/// FirstKey index.
		/// </summary>
		private const int IDM_FirstKey = 10;
		/// <summary>
		/// LastKey index.
		/// </summary>
		private const int IDM_LastKey = 11;
		/// <summary>
		/// BatchExeKey index.
		/// </summary>
		private const int IDM_BatchExeKey = 12;
		/// <summary>
		/// SetValue index.
		/// </summary>
		private const int IDM_SetValue = 13;
		/// <summary>
		/// DelValue index.
		/// </summary>
		private const int IDM_DelValue = 14;
		/// <summary>
		/// SearchValue index.
		/// </summary>
		private const int IDM_SearchValue = 15;
		/// <summary>
		/// NextValue index.
		/// </summary>
		private const int IDM_NextValue = 16;
		/// <summary>
		/// PrevValue index.
		/// </summary>
		private const int IDM_PrevValue = 17;
		/// <summary>
		/// FirstValue index.
		/// </summary>
		private const int IDM_FirstValue = 18;
		/// <summary>
		/// LastValue index.
		/// </summary>
		private const int IDM_LastValue = 19;
		/// <summary>
		/// BatchExeVal index.
		/// </summary>
		private const int IDM_BatchExeVal = 20;
		/// <summary>
		/// Method count.
		/// </summary>
		private const int MethodCount = 21;
		#endregion

		#region constants for language independent properties
		/// <summary>
		/// Name property index.
		/// </summary>
		private const short ID_Name = 0;
		/// <summary>
		/// Registry property index.
		/// </summary>
		private const short ID_Registry = 1;
		/// <summary>
		/// RootKey property index.
		/// </summary>
		private const short ID_RootKey = 2;
		/// <summary>
		/// ReadOnly property index.
		/// </summary>
		private const short ID_ReadOnly = 3;
		/// <summary>
		/// SearchKey property index.
		/// </summary>
		private const short ID_SearchKey = 4;
		/// <summary>
		/// IncludeSubKeys property index.
		/// </summary>
		private const short ID_IncludeSub = 5;
		/// <summary>
		/// SearchType property index.
		/// </summary>
		private const short ID_SearchType = 6;
		/// <summary>
		/// KeyCount property index.
		/// </summary>
		private const short ID_KeyCount = 7;
		/// <summary>
		/// KeyIndex property index.
		/// </summary>
		private const short ID_KeyIndex = 8;
		/// <summary>
		/// CurrentKey property index.
		/// </summary>
		private const short ID_CurrentKey = 9;
		/// <summary>
		/// SearchValue property index.
		/// </summary>
		private const short ID_SearchValue = 10;
		/// <summary>
		/// SearchNameOrValue property index.
		/// </summary>
		private const short ID_SearchValueType = 11;
		/// <summary>
		/// ValueCount property index.
		/// </summary>
		private const short ID_ValueCount = 12;
		/// <summary>
		/// ValueIndex property index.
		/// </summary>
		private const short ID_ValueIndex = 13;
		/// <summary>
		/// ValueName property index.
		/// </summary>
		private const short ID_ValueName = 14;
		/// <summary>
		/// Value property index.
		/// </summary>
		private const short ID_Value = 15;
		/// <summary>
		/// Canceled property index.
		/// </summary>
		private const short ID_Canceled = 16;
		/// <summary>
		/// Property count.
		/// </summary>
		private const short PropertyCount = 17;
		#endregion

		#region IPerformer members				
		#region Constants
		/// <summary>
		/// The default image to be displayed on the tool box.
		/// </summary>
		private static Image DefImg;
		/// <summary>
		/// Performer type string.
		/// </summary>
		private static string TYPENAME;
		/// <summary>
		/// performer description, used for View -> Details.
		/// </summary>
		private static string sDesc;
		/// <summary>
		/// Category base ID for this performer.
		/// </summary>
		private const ushort CatID = 98;
		/// <summary>
		/// Number of events
		/// </summary>
		private static short eventCount;
		/// <summary>
		/// Language dependent event names.
		/// </summary>
		private static string[] EventNames;
		/// <summary>
		/// Language dependent event descriptions.
		/// </summary>
		private static string[] EventDescs;
		/// <summary>
		/// Language dependent method object names.
		/// </summary>
		private static clsMethod[] objMethods;
		/// <summary>
		/// Language dependent property names.
		/// </summary>
		private static string[] PROPNames;
		/// <summary>
		/// Language dependent property descriptions.
		/// </summary>
		private static string[] PROPDescs;
		/// <summary>
		/// UI resource bundle ID for the performer. To know how to use this ID please refer to clsUIMessages class.
		/// </summary>
		private static clsUIMessages objUIType;
		/// <summary>
		/// UI resource bundle ID for performer properties .To know how to use this ID please refer to clsUIMessages class.
		/// </summary>
		private static clsUIMessages objUIProperty;
		/// <summary>
		/// UI resource bundle ID for performer property descriptions.To know how to use this ID please refer to clsUIMessages class.
		/// </summary>
		private static clsUIMessages objUIPropertyDesc;
		/// <summary>
		/// UI resource bundle ID for performer events.To know how to use this ID please refer to clsUIMessages class.
		/// </summary>
		private static clsUIMessages objUIEvent;
		/// <summary>
		/// UI resource bundle ID for performer event descriptions.To know how to use this ID please refer to clsUIMessages class.
		/// </summary>
		private static clsUIMessages objUIEventDesc;
		/// <summary>
		/// UI resource bundle ID for performer methods.To know how to use this ID please refer to clsUIMessages class.
		/// </summary>
		private static clsUIMessages objUIMethod;
		/// <summary>
		/// UI resource bundle ID for performer method descriptions.To know how to use this ID please refer to clsUIMessages class.
		/// </summary>
		private static clsUIMessages objUIMethodDesc;
		#endregion

		#region static access
		/// <summary>
		/// Access to the static member instCatalog on a performer which returns the category the performer belongs to.
		/// </summary>
		public string StaticCategory
		{
			get {return clsAppGlobals.objUIText.GetText(ep.objCtrlTypes, 8);}
		}
		/// <summary>
		/// Performer type string.
		/// </summary>
		public string StaticTypeName
		{
			get { return clsAppGlobals.objUIText.GetText(objUIType, 0); }
			set {TYPENAME = value;}
		}
		/// <summary>
		/// Category base ID for this performer.
		/// </summary>
		public string StaticParentCategory 
		{
			get {return "";}
		}
		/// <summary>
		/// Performer description, used for View -> Details.
		/// </summary>
		public string StaticDescription
		{
			get {return clsAppGlobals.objUIText.GetText(objUIType, 1);}
			set {sDesc = value;}
		}
		#endregion

		#region instance members
		/// <summary>
		/// Instance access to the image to be displayed on the tool box.
		/// </summary>
		public Image ImageIcon
		{
			get {return instImg != null? instImg : DefImg;}
			set {instImg = value;}
		}
		/// <summary>
		/// The name of the object instance.
		/// </summary>
		public string InstanceName
		{
			get
			{
				object a = propDescs[ID_Name].objProperty.getCoreValue();
				if(a == null) return "";
				else return a.ToString();
			}
			set
			{
				propDescs[ID_Name].objProperty.setProperty(value);
				Changed = true;
			}
		}
		/// <summary>
		/// ID property of this object.
		/// </summary>
		public int ID
		{
			get {return nID;}
			set {nID = value;}
		}
		/// <summary>
		/// Performer version, useful for backward-compatibility.
		/// </summary>
		public short Version
		{
			get {return VERSION;}
		}
		/// <summary>
		/// Identifier of the parent IPerformerObjects.
		/// </summary>
		public int ParentID
		{
			get {return nParentID;}
			set {nParentID = value;}
		}
		/// <summary>
		/// defines user interface component (performers) for container objects. (eg popupMenu)
		/// </summary>
        public IEPUIDesigner GroupOwner
		{
			get {return grpOwner;}
			set {grpOwner = value;}
		}
		#endregion instance members

		#region member methods
		/// <summary>
		/// Initializes the methodObjects array.
		/// </summary>
		private static void initMethodEventNames()
		{
			EventNames[0] = "SearchFinish";
			EventDescs[0] = "Occurs when the the Search action finishes.";

			objMethods[0] = new clsMethodSetProp("Set property", "Change the property of this object", IDM_SetProp, 2);
			clsPropPerformerPropDesc ppd = new clsPropPerformerPropDesc();
			ppd.bRestrictToOwner = true;
			ppd.nAttributes = 2;
			objMethods[0].DefineParameter(0, "Property", "The property to change", ppd);
			objMethods[0].DefineParameter(1, "Value", "The value to set the property to", new clsPropertyDesc());
			objMethods[1] = new clsMethod("AssignActions", "Assign actions to an event.", IDM_AssignActs, 2);
			clsEventID evtID = new clsEventID();
			clsPerformer evtOwner = new clsPerformer();
			evtOwner.ControlID = 0;
			evtOwner.PageID = 0;
			evtID.EventID = IDE_SearchEnd;
			evtID.EventOwner = evtOwner;
			clsPropEventDesc ppdesc = new clsPropEventDesc(0, false, evtID);
			ppdesc.bWritableEvent = false;
			objMethods[1].DefineParameter(0, "Event", "The event to assign the actions to.", ppdesc);
			objMethods[1].DefineParameter(1, "Actions", "The action(s) to be assigned to the event.", new clsPropActionsDesc(1, false, null));
			objMethods[2] = new clsMethod("Search", "Start searching the registry. The search results are determined by the following properties: Registry, RootKey, IncludeSubKeys, SearchKey, and SearchType. KeyCount property indicates how many keys found.", IDM_SearchKey, 0);
			objMethods[3] = new clsMethod("Cancel", "Cancel the search.", IDM_Cancel, 0);
			objMethods[4] = new clsMethod("CreateNewKey", "Create a new key under the root key.", IDM_CreateKey, 1);
			objMethods[4].DefineParameter(0, "KeyName", "Key name for the new key", new clsPropertyDesc(0, false, ""));
			objMethods[5] = new clsMethod("CreateNewSubKey", "Create a new key under the current key.", IDM_CreateSubKey, 1);
			objMethods[5].DefineParameter(0, "KeyName", "New key name for the new key", new clsPropertyDesc(0, false, ""));
			objMethods[6] = new clsMethod("DeleteKey", "Delete the current key.", IDM_DeleteKey, 0);
			objMethods[7] = new clsMethod("DeleteKeyTree", "Delete the current key and any child subkeys recursively.", IDM_DeleteKeyT, 0);
			objMethods[8] = new clsMethod("NextKey", "Make the next key in the search result to be the current key. The KeyIndex property is increased by 1.", IDM_NextKey, 0);
			objMethods[9] = new clsMethod("PrevKey", "Make the previous key in the search result to be the current key. The KeyIndex property is decreased by 1.", IDM_PrevKey, 0);
			objMethods[10] = new clsMethod("FirstKey", "Make the first key in the search result to be the current key. The KeyIndex property is set to 0.", IDM_FirstKey, 0);
			objMethods[11] = new clsMethod("LastKey", "Make the last key in the search result to be the current key. The KeyIndex property is set to KeyCount-1.", IDM_LastKey, 0);
			objMethods[12] = new clsMethod("BatchExecuteOnKeys", "Execute actions on all keys in the search result. It goes from the first key to the last key, select each key to be the current key and executes the actions.", IDM_BatchExeKey, 1);
			objMethods[12].DefineParameter(0, "Actions", "The actions to be executed for every key.", new clsPropActionsDesc());
			objMethods[13] = new clsMethod("SetValue", "Set value under the current key.", IDM_SetValue, 2);
			objMethods[13].DefineParameter(0, "ValueName", "Value name under the current key", new clsPropertyDesc(0, false, ""));
			objMethods[13].DefineParameter(1, "Value", "Value under the current key", new clsPropertyDesc(0, false, ""));
			objMethods[14] = new clsMethod("DeleteValue", "Delete a value under the current key.", IDM_DelValue, 1);
			objMethods[14].DefineParameter(0, "ValueName", "Name for the value to be deleted under the current key", new clsPropertyDesc(0, false, ""));
			objMethods[15] = new clsMethod("SearchValue", "Start searching the values under the current key.", IDM_SearchValue, 0);
			objMethods[16] = new clsMethod("NextValue", "Make the next value under the current key to be the current value. The ValueIndex property is increased by 1.", IDM_NextValue, 0);
			objMethods[17] = new clsMethod("PreviousValue", "Make the previous value under the current key to be the current value. The ValueIndex property is decreased by 1.", IDM_PrevValue, 0);
			objMethods[18] = new clsMethod("FirstValue", "Make the first value under the current key to be the current value. The ValueIndex property is set to 0.", IDM_FirstValue, 0);
			objMethods[19] = new clsMethod("LastValue", "Make the last value under the current key to be the current value. The ValueIndex property is set to ValueCount-1.", IDM_LastValue, 0);
			objMethods[20] = new clsMethod("BatchExecuteOnValues", "Execute actions on all values under the current key. It goes from the first value to the last value, select each value to be the current value and executes the actions.", IDM_BatchExeVal, 1);
			objMethods[20].DefineParameter(0, "Actions", "The actions to be executed for every value.", new clsPropActionsDesc());
		}
		/// <summary>
		/// Given index returns the eventID of the event.
		/// </summary>
		/// <param name="ID">Event ID.</param>
		/// <returns>the position index in the event definition array that corresponds to the given eventID from CyvoLix.IEvent.
		/// calculates event index from the static valued IDE_x
		/// defined at the top of the class def.</returns>
		public static int EventIDtoIndex(int ID)
		{
			// Event IDs start at IDE_SearchEnd. For example, 100 maps to index 0, while 101 gives
			// 1, which is not below eventCount and becomes -1. IDs below 100 give negative values,
			// which callers reject with their >= 0 check.
			int ret = ID-IDE_SearchEnd;
			if(ret >= eventCount) ret = -1;
			return ret;
		}
		/// <summary>
        /// initializes a new IEvent[] for this classes events.
		/// </summary>
		private void initEvents()
		{
			EPevents[0] = eSearchEnd;
		}
		/// <summary>
		/// Performs the pre-defined actions.
		/// </summary>
		/// <param name="objAction">The action object to be performed.</param>
		/// <param name="sender">Object who raised the event.</param>
		/// <param name="e">EPSTDEventArgs</param>
		public void DO(clsAction objAction, object sender, EPSTDEventArgs e)
		{
			try
			{
				int n;

				switch (objAction.nMethodID)
				{
					case IDM_SetProp:
					{
						clsPropPerformerProp ppp = objAction.methodParams[0] as clsPropPerformerProp;
						clsPerformerProp perfProp = objAction.methodParams[0].getValue() as clsPerformerProp;
						if (perfProp != null && ppp != null)
							setProperty(perfProp.PropertyID, perfProp.AdditionalID, objAction.methodParams[1].getCoreValue(perfProp.AdditionalID));
						break;
					}
					case IDM_AssignActs:
					{
						clsEventID ci = objAction.methodParams[0].getCoreValue() as clsEventID;
						if (ci != null)
						{
							clsPerformerActions pActs = objAction.methodParams[1].getCoreValue() as clsPerformerActions;
							if (pActs != null)
							{
								IEvent ev = getEventByID(ci.EventID);
								if (ev != null && clsAppGlobals.OnLoadEventHandler != null)
								{
									// The event's task is replaced, not appended to.
									clsTask task = clsAppGlobals.OnLoadEventHandler(!pActs.bIsTask, pActs.ActionID);
									ev.getBaseEvent().setTask(task);
								}
							}
						}
						break;
					}
					case IDM_SearchKey:
					{
						search();
						break;
					}
					case IDM_Cancel:
					{
						bCancel = true;
						break;
					}
					case IDM_CreateKey:
					{
						createKey(clsProperty.ToString(objAction.methodParams[0].getCoreValue()));
						break;
					}
					case IDM_CreateSubKey:
					{
						createSubKey(clsProperty.ToString(objAction.methodParams[0].getCoreValue()));
						break;
					}
					case IDM_DeleteKey:
					{
						deleteKey();
						break;
					}
					case IDM_DeleteKeyT:
					{
						deleteKeyTree();
						break;
					}
					case IDM_NextKey:
					{
						// NextKey stops at the last entry. With 3 results, index 2 stays 2, and a
						// negative index goes to 0.
						n = clsProperty.ToInt(propDescs[ID_KeyIndex].objProperty.getCoreValue());
						if (n < 0)
							n = 0;
						else if (n < subKeyCount -1)
							n ++;
						propDescs[ID_KeyIndex].objProperty.setProperty(n);
						// The key is reopened after the index change so that CurrentKey and the
						// value list follow the new index.
						closeKey();
						openKey();
						break;
					}
					case IDM_PrevKey:
					{
						n = clsProperty.ToInt(propDescs[ID_KeyIndex].objProperty.getCoreValue());
						// PrevKey jumps to the last entry when the index is out of range. With no
						// results it becomes -1.
						if (n < 0 || n >= subKeyCount)
							n = subKeyCount -1;
						else if (n > 0)
							n --;
						propDescs[ID_KeyIndex].objProperty.setProperty(n);
						closeKey();
						openKey();
						break;
					}
					case IDM_FirstKey:
					{
						propDescs[ID_KeyIndex].objProperty.setProperty(0);
						closeKey();
						openKey();
						break;
					}
					case IDM_LastKey:
					{
						// With an empty result list this sets KeyIndex to -1, which leaves
						// CurrentKey to its manual value.
						propDescs[ID_KeyIndex].objProperty.setProperty(subKeyCount - 1);
						closeKey();
						openKey();
						break;
					}
					case IDM_BatchExeKey:
					{
						clsPerformerActions acts = objAction.methodParams[0].getValue() as clsPerformerActions;
						if (acts != null)				
							BatchExeKey(acts, sender, e);
						break;
					}
					case IDM_SetValue:
					{
						setValue(clsProperty.ToString(objAction.methodParams[0].getCoreValue()), objAction.methodParams[1].getCoreValue());
						break;
					}
					case IDM_DelValue:
					{
						deleteValue(clsProperty.ToString(objAction.methodParams[0].getCoreValue()));
						break;
					}
					case IDM_SearchValue:
					{
						searchValue();
						break;
					}
					case IDM_NextValue:
					{
						n = clsProperty.ToInt(propDescs[ID_ValueIndex].objProperty.getCoreValue());
						if (n< 0)
							n = 0;
						else if (n < getValueCount() -1)
							n ++;
						// Value navigation only changes ValueIndex; ValueName and Value are
						// resolved lazily through the indexer.
						propDescs[ID_ValueIndex].objProperty.setProperty(n);
						break;
					}
					case IDM_PrevValue:
					{
						n = clsProperty.ToInt(propDescs[ID_ValueIndex].objProperty.getCoreValue());
						if (n < 0 || n >= getValueCount())
							n = getValueCount() -1;
						else if (n > 0)
							n --;
						propDescs[ID_ValueIndex].objProperty.setProperty(n);
						break;
					}
					case IDM_FirstValue:
					{
						propDescs[ID_ValueIndex].objProperty.setProperty(0);
						break;
					}
					case IDM_LastValue:
					{
						propDescs[ID_ValueIndex].objProperty.setProperty(getValueCount()-1);
						break;
					}
					case IDM_BatchExeVal:
					{
						clsPerformerActions acts = objAction.methodParams[0].getValue() as clsPerformerActions;
						if (acts != null)			
							BatchExeValue(acts, sender, e);
						break;
					}
					default:break;
				}

			}
			catch(Exception ex) 
			{
				// Exceptions from any action, including registry access errors, are reported
				// rather than propagated to the caller.
				clsAppGlobals.NotifyException(this, ex);
			}
		}

		/// <summary>
		/// Sets a given eventID to an IEvent.
		/// </summary>
		/// <param name="index">index of the event to set from the events array.</param>
		/// <param name="ev">IEvent object to set.</param>
		public void SetEventObject(int index, IEvent ev)
		{
			EPevents[index] = ev;
		}
		/// <summary>
		/// called when the language changes. 
		/// </summary>
		/// <remarks>
		/// an object with this interface set to AppGlobals.OnLanguageChangeEvent
		/// can reload text messages from resource.
		/// </remarks>
		public void OnLanguageChange()
		{
		}
		/// <summary>
		/// Resets all property values to their defaults, defined by the author.
		/// </summary>
		public void setDefault()
		{
			string sName = InstanceName;
			propDescs[ID_Name].objProperty.setProperty(sName);
			// The instance is marked loaded without opening any key; keys are opened on the next
			// change to Registry, RootKey or ReadOnly.
			bLoaded = true;
		}
		/// <summary>
		/// Whenever the performer is loaded into the designer, this method is called soon after.
		/// </summary>
		public void OnDeserialize()
		{
			try
			{
				bool bLoad = false;
				// Every property except Name is replayed through OnPropertyChange while bLoaded is
				// still false. The key-opening branches are therefore skipped here, and the
				// registry is opened once, below, with all properties in place.
				for(int i=1; i<PropertyCount; ++i) OnPropertyChange(i,null, ref bLoad);

				// bLoaded must be set before openRootKey/openKey. From here on, changes to
				// Registry, RootKey, ReadOnly, KeyIndex or CurrentKey reopen handles immediately.
				bLoaded = true;
				openRootKey();
				openKey();
			}
			catch{}
		}
		/// <summary>
		/// Called to set runtime specific data or handles to the runtime object instance.
		/// This is helpfull if the runtime object instance needs to interact with other
		/// performer runtime objects. This object but must be compiled with the caller object
		/// of this method.
		/// </summary>
		/// <param name="dataName">Property handle of the runtime specific data or handle.</param>
		/// <param name="data">The runtime data object or pointer.</param>
		public void setRunData(string dataName, object data)
		{
		}
		/// <summary>
		/// Use this method to access the runtime handle of the performer class from Runtime.exe.
		/// You can add the files in the tortavikDsn directory to your executable project and implement custom performer
		/// actions. This method can be called to access specific Run-time data object from this 
		/// performer object.
		/// </summary>
		/// <param name="dataName">Property name of the runtime specific data or handle.</param>
		/// <returns>Run-time handle of this object instance.</returns>
		public object getRunData(string dataName)
		{
			return null;
		}
		/// <summary>
		/// Called when the runMode is changed.
		/// </summary>
		/// <param name="bRun">True if the system enters run mode. False if the system exits runmode.</param>
		public void OnModeChange(bool bRun)
		{
		}
		/// <summary>
		/// Called when the performer closes. call finalization here.
		/// </summary>
		public void OnClosing()
		{
			cleanup();
		}
		/// <summary>
		/// Called when the parent window loads the data from the file.
		/// </summary>
		public void OnRebindData()
		{
			cleanup();
		}
		#region IPerformer method handling
		/// <summary>
		/// The number of methods defined by this class.
		/// </summary>
		public int getMethodCount()
		{
			return MethodCount;
		}
		/// <summary>
		/// Get the method represented by the given index. The index is zero based.
		/// </summary>
		/// <param name="index">The zero based index of the method requested.</param>
		/// <returns>clsMethod object that represents the requested method.</returns>
		public clsMethod getMethod(int index)
		{
			if(index >= 0 && index< MethodCount)
			{
				// Method objects are static and shared by all instances, so the owner and
				// parameter owners are rebound to this instance on each request.
				objMethods[index].owner = this;
				for (int i=0; i < objMethods[index].ParamCount; i++)
				{
					objMethods[index].getParameterType(i).SetOwner(this);
				}
				objMethods[index].SetDescription(clsAppGlobals.objUIText.GetText(objUIMethod, (ushort)index), 
                                                    clsAppGlobals.objUIText.GetText(objUIMethodDesc, (ushort)index));
                return objMethods[index];
			}
			else return null;
		}
        public DialogResult SetActionParameters(clsMethod Method, clsAction objAct)
		{
            return DialogResult.Retry;
		}

		public void OnSetMethodParameter(clsMethod Method)
		{
		}
		#endregion
		#region IPerformer event handling
		/// <summary>
		/// The number of events the class defines - this determines the size of the array of events.
		/// </summary>
		/// <returns>the number of array object instances in the array.</returns>
		public int getEventCount()
		{
			return eventCount;
		}
		/// <summary>
		/// Gets the IEvent object from the EPevents array given an index.
		/// </summary>
		/// <param name="Index">array access index.</param>
		/// <returns>IEvent object at the given index.</returns>
		public IEvent getEventByIndex(int Index)
		{
			if(Index >= 0 && Index < EPevents.Length)
				return EPevents[Index];
			else return null;
		}
		/// <summary>
		/// Gets the IEvent object from the EPevents array given a eventID.
		/// </summary>
		/// <param name="eventID">The eventID to look for.</param>
		/// <returns>IEvent object that has he given eventID.</returns>
		public IEvent getEventByID(int eventID)
		{
			int nIndex = EventIDtoIndex(eventID);
			if(nIndex >= 0 && nIndex < EPevents.Length)
				return EPevents[nIndex];
			else return null;
		}
		/// <summary>
		/// returns the eventName of the event with a given ID.
		/// </summary>
		/// <param name="eventID">the eventID to find.</param>
		/// <returns>The pascalCase, single word of the event name.</returns>
		public string getEventNameByID(int eventID)
		{
			int nIndex = EventIDtoIndex(eventID);
			if(nIndex >= 0 && nIndex < EventNames.Length)
				return clsAppGlobals.objUIText.GetText(objUIEvent, (ushort)nIndex);
			return "";
		}
		/// <summary>
		/// returns the description of an event with a given ID.
		/// </summary>
		/// <param name="eventID">the eventID to find.</param>
		/// <returns>a description of the event with the given ID.</returns>
		public string getEventDescByID(int eventID)
		{
			int nIndex = EventIDtoIndex(eventID);
			if(nIndex >= 0 && nIndex < EventDescs.Length)
				return clsAppGlobals.objUIText.GetText(objUIEventDesc, (ushort)nIndex);
			return "";
		}
		#endregion
		#endregion
		#endregion
		
		#region IProperties members
		/// <summary>
		/// Initializes the PropNames content to language independent / language dependents.
		/// </summary>
		private static void initPropertyNames()
		{
			PROPNames[0] = "Name";
			PROPDescs[0] = "The performer name";
			PROPNames[1] = "Registry";
			PROPDescs[1] = "The registry to work on.";
			PROPNames[2] = "RootKey";
			PROPDescs[2] = "The name for the registry key under the Registry. All operations will be performed under this key. If it is empty then the Registry is the root key.";
			PROPNames[3] = "ReadOnly";
			PROPDescs[3] = "If this property is True then do not use actions to alter the registry. Read-only access needs less user permissions.";
			PROPNames[4] = "SearchKey";
			PROPDescs[4] = "This is a string for searching keys under the RootKey, using Search action.";
			PROPNames[5] = "IncludeSubKeys";
			PROPDescs[5] = "If it is True then the Search will include sub-keys; if it is False then only keys under the RootKey are searched.";
			PROPNames[6] = "SearchType";
			PROPDescs[6] = "Indicates how to compare the key names with the SearchKey: by exact-match or partial-match.";
			PROPNames[7] = "KeyCount";
			PROPDescs[7] = "Indicates how many keys are found by the Search action.";
			PROPNames[8] = "KeyIndex";
			PROPDescs[8] = "Indicates which key in the search results is the current key. 0 indicates the first key; 1 the second key; and so on.";
			PROPNames[9] = "CurrentKey";
			PROPDescs[9] = "The key name for the current key. If KeyIndex >= 0 then this property is determined by KeyIndex and the search results. If KeyIndex < 0 then this property can be manually set.";
			PROPNames[10] = "SearchValue";
			PROPDescs[10] = "This is a string for searching values under the current key";
			PROPNames[11] = "SearchNameOrValue";
			PROPDescs[11] = "This property determine value-search is done on names, values, or both.";
			PROPNames[12] = "ValueCount";
			PROPDescs[12] = "The number of values under the current key";
			PROPNames[13] = "ValueIndex";
			PROPDescs[13] = "Indicates which value under the current key is the current value. 0 indicates the first value; 1 the second value; and so on.";
			PROPNames[14] = "ValueName";
			PROPDescs[14] = "The value name for the current value. If ValueIndex >= 0 then this property is determined by ValueIndex and the CurrentKey. If ValueIndex < 0 then this property can be manually set.";
			PROPNames[15] = "Value";
			PROPDescs[15] = "The registry value determined by CurrentKey and ValueName";
			PROPNames[16] = "Canceled";
			PROPDescs[16] = "Indicates whether the Search action is cancelled by the Cancel action.";
		}
		/// <summary>
		/// An array of type constants defined at header.		
		/// The allowable PropDescObject types are:
		/// PROP_STRING, PROP_INT, PROP_BOOL, PROP_INDEX, PROP_ACTCONT 
		/// (as defined in epm_test.h, of the EPM project).
		/// To understand what these are read the clsProperty object
		/// and its sub-objects and the IProperties interface.
		/// </summary>
		private void initPropertyTypes()
		{
			propDescs[ID_Name] = new clsPropertyDesc(ID_Name, false, "");
			propDescs[ID_Name].bRuntimeReadOnly = true;
			propDescs[ID_Name].nAttributes = 1;
			propDescs[ID_Registry] = new PropRegistryDesc(ID_Registry, false, enumRegistry.HKEY_CLASSES_ROOT);
			propDescs[ID_RootKey] = new clsPropertyDesc(ID_RootKey, false, "");
			propDescs[ID_ReadOnly] = new clsPropBoolDesc(ID_ReadOnly, false, false);
			propDescs[ID_SearchKey] = new clsPropertyDesc(ID_SearchKey, false, "");
			propDescs[ID_IncludeSub] = new clsPropBoolDesc(ID_IncludeSub, false, true);
			propDescs[ID_SearchType] = new PropSearchTypeDesc(ID_SearchType, false, enumSearchType.FullMatch);
			propDescs[ID_KeyCount] = new clsPropertyDesc(ID_KeyCount, false, 0);
			propDescs[ID_KeyCount].bReadOnly = true;
			propDescs[ID_KeyCount].bRuntimeReadOnly = true;
			propDescs[ID_KeyIndex] = new clsPropertyDesc(ID_KeyIndex, false, -1);
			propDescs[ID_CurrentKey] = new clsPropertyDesc(ID_CurrentKey, false, "");
			propDescs[ID_SearchValue] = new clsPropertyDesc(ID_SearchValue, false, "");
			propDescs[ID_SearchValueType] = new PropValueSearchTypeDesc(ID_SearchValueType, false, enumValueSearchType.Name);
			propDescs[ID_ValueCount] = new clsPropertyDesc(ID_ValueCount, false, 0);
			propDescs[ID_ValueCount].bReadOnly = true;
			propDescs[ID_ValueCount].bRuntimeReadOnly = true;
			propDescs[ID_ValueIndex] = new clsPropertyDesc(ID_ValueIndex, false, -1);
			propDescs[ID_ValueName] = new clsPropertyDesc(ID_ValueName, false, "");
			propDescs[ID_Value] = new clsPropertyDesc(ID_Value, false, null);
			propDescs[ID_Value].bReadOnly = true;
			propDescs[ID_Value].bRuntimeReadOnly = true;
			propDescs[ID_Canceled] = new clsPropBoolDesc(ID_Canceled, false, false);
			propDescs[ID_Canceled].bReadOnly = true;
			propDescs[ID_Canceled].bRuntimeReadOnly = true;
			clsProperty.AssignOwner(this);				
		}
		/// <summary>
		/// Access to the properties of the object. 
		/// This is where the type of the property is acted upon.
		/// </summary>
		public clsPropertyDesc this[int index]
		{
			get 
			{
				clsPropertyDesc objPropDesc = null;
				if ( index >= 0 && index < propDescs.Length)
				{
					objPropDesc = propDescs[index];
					int n;
					switch(index)
					{
						// Derived properties such as KeyCount, CurrentKey, ValueCount, ValueName
						// and Value are recomputed on every read through this indexer. Reading
						// them directly from propDescs can give stale values.
						case ID_KeyCount:				objPropDesc.objProperty.setProperty(subKeyCount);	break;
						case ID_CurrentKey:				n = clsProperty.ToInt(propDescs[ID_KeyIndex].objProperty.getCoreValue());
														// CurrentKey is only overwritten when KeyIndex
														// points inside the results; otherwise the stored
														// value is kept.
														if (n >= 0 && n < subKeyCount)
															objPropDesc.objProperty.setProperty(subKeys[n]);
														break;
						case ID_ValueCount:				objPropDesc.objProperty.setProperty(getValueCount());	break;
						case ID_ValueName:				n = clsProperty.ToInt(propDescs[ID_ValueIndex].objProperty.getCoreValue());
														// The same rule applies to ValueName: a ValueIndex
														// outside the value list keeps the manually set
														// name.
														if (n >= 0 && n < getValueCount())
															objPropDesc.objProperty.setProperty(valueNames[n]);
														break;
						case ID_Value:					objPropDesc.objProperty.setProperty(getCurrentValue());
														break;
						default: break;
					}
				}
				return objPropDesc;
			}
		}
		/// <summary>
		/// Called whenever the value of a property changes.
		/// </summary>
		/// <param name="index">the index of the property that changed.</param>
		/// <param name="rawData">The new value unconverted to the type defined.
		/// To extract the value use correct PropertyDesc object type's method. 
		/// Such as ( IntPropDesc->fromRawData(rawData) ).</param>
		/// <param name="bReload">Indicates whether PerformerDesigner panel need to be 
        ///updated.</param>
		public void OnPropertyChange(int index, object rawData, ref bool bReload)
		{
			if(index >= 0 && index < PropertyCount)
			{
				try
				{
					switch(index)
					{
						case ID_Registry:
							// Until OnDeserialize or setDefault has run, property changes are only
							// recorded and do not touch the registry.
							if (bLoaded)
								openRootKey();
							break;
						case ID_RootKey:
							if (bLoaded)
								openRootKey();
							break;
						case ID_ReadOnly:
							if (bLoaded)
								openRootKey();
							break;
						case ID_KeyIndex:
							if (bLoaded)
							{
								closeKey();
								openKey();
							}
							break;
						case ID_CurrentKey:
							if (bLoaded)
							{
								closeKey();
								openKey();
							}
							break;
						default:break;
					}
					// Every property change marks the object dirty; in run mode the setter ignores
					// this.
					Changed = true;
				}
				catch{}
			}
		}
		/// <summary>
		/// The number of properties defined by the class.
		/// </summary>
		public int Count
		{
			get
			{
				return PropertyCount;
			}
		}
		/// <summary>
		/// Get the name of the property at the index given.
		/// </summary>
		/// <param name="index">the index of the property.</param>
		/// <returns>the name of the property at the given index.</returns>
		public string GetPropertyName(int index)
		{
			if ( index >= 0 && index < PROPNames.Length)
				return clsAppGlobals.objUIText.GetText(objUIProperty, (ushort)index);
			return "";
		}
		/// <summary>
		/// Get the language dependent text description of the property at the index given.
		/// </summary>
		/// <param name="index">the index of the property.</param>
		/// <returns>The language dependent text description of the property at the given index.</returns>
		public string GetPropertyDesc(int index)
		{
			if ( index >= 0 && index < PROPDescs.Length)
				return clsAppGlobals.objUIText.GetText(objUIPropertyDesc, (ushort)index);
			return "";
		}
		/// <summary>
		/// Get the clsPropertyDesc object. This object is used to determine the type of underlying property.
		/// </summary>
		/// <param name="index">the index of the property.</param>
		/// <returns>the clsPropertyDesc object that represents the type of the property at the given index.</returns>
		public clsPropertyDesc GetDescObject(int index)
		{
			if ( propDescs != null && index >= 0 && index < propDescs.Length)
				return propDescs[index];
			return null;
		}

		/// <summary>
		/// If the data needs to be saved.
		/// </summary>
		public bool Changed
		{
			get { return bDirty; }
		    // In run mode the dirty flag is never changed, so runtime property changes are not
		    // treated as unsaved design edits.
		    set { if(!clsAppGlobals.RunMode) bDirty = value; }
		}

		/// <summary>
		/// The object sets the given propertyid value to the value. Use this always to update the state.
		/// </summary>
		/// <param name="index">The zero based index of the property.</param>
		/// <param name="key">The key to a multivalued property.</param>
		/// <param name="oValue">The value to be set.</param>
		public void setProperty(int index, object key, object oValue)
		{
			if ( index >= 0 && index < propDescs.Length)
			{
				bool bHasChanged = false;
				// Multi-valued properties are set per key; single-valued ones ignore the key.
				if (propDescs[index].objProperty.IsMultipleValued())
					bHasChanged = propDescs[index].objProperty.setProperty(key, oValue);
				else
					bHasChanged = propDescs[index].objProperty.setProperty(oValue);
				// Change handling, and thus any key reopening, only runs when the stored value
				// actually changed.
				if (bHasChanged)
				{
					bool b= false;
					OnPropertyChange(index, oValue, ref b);
				}
			}
		}

		/// <summary>
		/// The object retrieves a property from the object instance.
		/// </summary>
		/// <param name="index">The zero based index of the property.</param>
		/// <param name="key">The key to a property is its multivalued.</param>
		/// <returns>The value contained by the property.</returns>
		public object getProperty(int index, object key)
		{
			clsPropertyDesc pd = this[index];
			if (pd != null)
			{
				if (pd.objProperty.IsMultipleValued())
					return pd.objProperty.getCoreValue(key);
				else return pd.objProperty.getCoreValue();
			}
			return null;
		}
		#endregion
		#region ISerializable members
		/// <summary>
		/// Perform on-object deserialization.
		/// </summary>
		/// <param name="info">A SerializationInfo object containing the information required to serialize the EPRegistry.</param>
		/// <param name="context">A StreamingContext object containing the source and destination of the serialized stream associated with the EPRegistry.</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			clsPerformerSerializer v = new clsPerformerSerializer(this);
			v.Save(info, context);
		}
		/// <summary>
		/// Intends to perform deserialization from GetObjectData of ISerializable.
		/// Signature should be (SerializationInfo info, StreamingContext context)
		/// </summary>
		/// <param name="info">A SerializationInfo object containing the information required to serialize the EPRegistry.</param>
		/// <param name="context">A StreamingContext object containing the source and destination of the serialized stream associated with the EPRegistry.</param>
		protected EPRegistry(SerializationInfo info, StreamingContext context)
		{
			// Init must run before Load so that propDescs and the events exist for the serializer
			// to fill.
			Init();
			clsPerformerSerializer v = new clsPerformerSerializer(this);
			v.Load(info, context);
			short nVer = v.VERSION;
		}
		#endregion
		#region IUIResource members
		/// <summary>
		/// Initialize text message from resources. To use this function please refer to the comments for clsUIMessages class.
		/// </summary>
		private static void InitUIRes()
		{
			// Each text bundle uses its own base ID (0, 100, 300, 600, 800, 1000, 1200) so that
			// the 17 properties, one event and 21 methods get separate ranges.
			objUIType = new clsUIMessages(2, CatID, TYPENAME, 0, TYPENAME);
			objUIType.SetDefault(0, TYPENAME);
			objUIType.SetDefault(1, sDesc);

			objUIProperty = new clsUIMessages(PropertyCount, CatID, TYPENAME, 100, "Properties");
			objUIPropertyDesc = new clsUIMessages(PropertyCount, CatID, TYPENAME, 300, "Property descriptions");
			ushort i=0;
			for(; i<PropertyCount; ++i)
			{
				objUIProperty.SetDefault(i, PROPNames[i]);
				objUIPropertyDesc.SetDefault(i, PROPDescs[i]);
			}

			objUIEvent = new clsUIMessages((ushort)eventCount, CatID, TYPENAME, 600, "Events");
			objUIEventDesc = new clsUIMessages((ushort)eventCount, CatID, TYPENAME, 800, "Event descriptions");
			i=0;
			for(; i<eventCount; ++i)
			{
				objUIEvent.SetDefault(i, EventNames[i]);
				objUIEventDesc.SetDefault(i, EventDescs[i]);
			}

			objUIMethod = new clsUIMessages(MethodCount, CatID, TYPENAME, 1000, "Method");
			objUIMethodDesc = new clsUIMessages(MethodCount, CatID, TYPENAME, 1200, "Method descriptions");
			i=0;
			for(; i < MethodCount; ++i)
			{
				objUIMethod.SetDefault(i, objMethods[i].MethodName);
				objUIMethodDesc.SetDefault(i, objMethods[i].MethodDesc);
			}
		}
		/// <summary>
		/// Get the UI Resource bundle ID for the performer.
		/// </summary>
		/// <returns>Array of clsUIMessages objects.</returns>
		public IUIText[] GetUITexts()
		{
			// The order of this array fixes which bundle is which for the caller: type, property
			// names, property descriptions, event names, event descriptions, method names, method
			// descriptions.
			IUIText[] ret = new IUIText[7];
			ret[0] = objUIType;
			ret[1] = objUIProperty;
			ret[2] = objUIPropertyDesc;
			ret[3] = objUIEvent;
			ret[4] = objUIEventDesc;
			ret[5] = objUIMethod;
			ret[6] = objUIMethodDesc;
			return ret;
		}
		#endregion
	}
}
