/*
 * Tests the EPRegistry performer the way the designer drives it: each test gets a fresh registry
 * tree under HKEY_CURRENT_USER from the constructor and points the performer at it through
 * Registry and RootKey. Dispose removes the tree afterwards. Properties are read and written
 * through IProperties with a null key. Methods are found by name among those the performer lists,
 * turned into clsActions and run through DO. Tasks are kept in the tasks list and handed back by
 * index through clsAppGlobals.OnLoadEventHandler. Recorder captures a property value each time a
 * task reaches it.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using CyvoLix;

namespace TortaVik.Tests {
	/// <summary>
	/// Drives EPRegistry as the designer does, on a key of its own under HKEY_CURRENT_USER:
	/// alpha (values abc="1", y="ABC") with the sub-key beta (value z), alphabet and gamma.
	/// </summary>
	public class EPRegistryTests : IDisposable {
		/// <summary>
		/// Property indexes passed to setProperty and getProperty;
		/// ShowsNamesDescriptionsTextsAndIcon checks that index 9 is named CurrentKey, so these
		/// must follow the performer's own property order.
		/// </summary>
		const int ID_Registry = 1, ID_RootKey = 2, ID_ReadOnly = 3, ID_SearchKey = 4, ID_IncludeSub = 5,
			ID_SearchType = 6, ID_KeyCount = 7, ID_KeyIndex = 8, ID_CurrentKey = 9, ID_SearchValue = 10,
			ID_SearchValueType = 11, ID_ValueCount = 12, ID_ValueIndex = 13, ID_ValueName = 14, ID_Value = 15,
			ID_Canceled = 16;

		/// <summary>
		/// The "N" format gives 32 hex digits with no hyphens, so every test instance works on a
		/// key name no other run shares.
		/// </summary>
		string root = @"Software\tortaviktest" + Guid.NewGuid().ToString("N");
		EPRegistry p = new EPRegistry();
		/// <summary>
		/// Event ID 0, passed as the event arguments of every action the tests run directly.
		/// </summary>
		EPSTDEventArgs args = new EPSTDEventArgs(0);
		/// <summary>
		/// A task's position in this list is the ActionID that Task hands out and that
		/// OnLoadEventHandler looks up.
		/// </summary>
		ArrayList tasks = new ArrayList();

		public EPRegistryTests() {
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(root)) {
				using (RegistryKey alpha = k.CreateSubKey("alpha")) {
					alpha.SetValue("abc", "1");
					alpha.SetValue("y", "ABC");
					// beta holds an integer value, unlike the string values of alpha, so the value
					// list of alpha\beta has exactly one entry, z.
					alpha.CreateSubKey("beta").SetValue("z", 1);
				}
				k.CreateSubKey("alphabet").Close();
				k.CreateSubKey("gamma").Close();
			}
			// The handler ignores whether an action or a task is asked for and indexes the list by
			// ID, so only IDs made by Task resolve.
			clsAppGlobals.OnLoadEventHandler = (bAction, id) => (clsTask)tasks[id];
			// Defaults come first so that the two property writes below are not overwritten.
			p.setDefault();
			Set(ID_Registry, enumRegistry.HKEY_CURRENT_USER);
			Set(ID_RootKey, root);
		}

		public void Dispose() {
			p.OnClosing();
			// Passing false means no exception when the root is already gone.
			Registry.CurrentUser.DeleteSubKeyTree(root, false);
		}

		/// <summary>
		/// Goes through the performer's own property handling, so side effects such as opening a
		/// key happen as they would in the designer.
		/// </summary>
		void Set(int id, object v) {((IProperties)p).setProperty(id, null, v);}
		object Get(int id) {return ((IProperties)p).getProperty(id, null);}
		bool Exists(string key) {
			using (RegistryKey k = Registry.CurrentUser.OpenSubKey(root + @"\" + key)) return k != null;
		}

		/// <summary>
		/// Makes an action of the named method; a null value keeps the parameter's starting value.
		/// </summary>
		clsAction Act(string method, params object[] values) {
			// The first method whose MethodName matches is used; values fill parameters by
			// position. Because clsAction clones each parameter, the method's own defaults stay
			// unchanged.
			for (int i = 0; i < p.getMethodCount(); i++) {
				clsMethod m = p.getMethod(i);
				if (m.MethodName == method) {
					clsAction act = new clsAction(m);
					for (int j = 0; j < values.Length; j++)
						if (values[j] != null)
							act.methodParams[j].setProperty(values[j]);
					return act;
				}
			}
			throw new ArgumentException(method);
		}
		void Do(string method, params object[] values) {p.DO(Act(method, values), p, args);}
		/// <summary>
		/// Runs the method and returns what it reported through clsAppGlobals.NotifyException.
		/// </summary>
		string Reported(string method, params object[] values) {
			// clsAppGlobals.NotifyException writes the exception's type name and message to
			// Console.Error, so capturing it lets tests match the type name.
			StringWriter w = new StringWriter();
			TextWriter old = Console.Error;
			Console.SetError(w);
			try {
				Do(method, values);
			} finally {
				// Restored in finally so that a throwing action cannot leave later tests writing
				// into this StringWriter.
				Console.SetError(old);
			}
			return w.ToString();
		}
		/// <summary>
		/// Makes a task of the actions that the designer can load by the returned ID.
		/// </summary>
		clsPerformerActions Task(params clsAction[] acts) {
			clsTask task = new clsTask();
			task.Actions.AddRange(acts);
			tasks.Add(task);
			clsPerformerActions pa = new clsPerformerActions();
			pa.bIsTask = true;
			// The first task made in a test gets ID 0, the second 1, matching their places in
			// tasks.
			pa.ActionID = tasks.Count - 1;
			return pa;
		}
		clsAction Record(Recorder rec) {
			// A method with no parameters; giving it rec as owner makes the action's objPerformer
			// the Recorder, so running the task calls Recorder.DO.
			clsMethod m = new clsMethod("Record", "", 0, 0);
			m.owner = rec;
			return new clsAction(m);
		}
		/// <summary>
		/// Reads the count, then sets each index from 0 to count-1 and reads the name there. As a
		/// result the performer's index is left on the last entry. ToInt turns a null or
		/// non-numeric count into 0, which gives an empty array.
		/// </summary>
		string[] List(int idCount, int idIndex, int idName) {
			string[] ret = new string[clsProperty.ToInt(Get(idCount))];
			for (int i = 0; i < ret.Length; i++) {
				Set(idIndex, i);
				ret[i] = (string)Get(idName);
			}
			return ret;
		}
		string[] Keys() {return List(ID_KeyCount, ID_KeyIndex, ID_CurrentKey);}
		string[] Values() {return List(ID_ValueCount, ID_ValueIndex, ID_ValueName);}
		/// <summary>
		/// Sorts in place; used where the tests do not depend on the order the performer lists
		/// entries in.
		/// </summary>
		static string[] Sorted(string[] a) {
			Array.Sort(a);
			return a;
		}
		void Open(string key) {
			// The index is cleared before the name is set, the way the tests open a key typed by
			// hand rather than one picked from the list.
			Set(ID_KeyIndex, -1);
			Set(ID_CurrentKey, key);
		}
		void Search(string text, enumSearchType type, bool includeSub) {
			Set(ID_SearchKey, text);
			Set(ID_SearchType, type);
			Set(ID_IncludeSub, includeSub);
			Do("Search");
		}

		/// <summary>
		/// A performer of the designer's that records what it reads each time an action runs.
		/// </summary>
		class Recorder : IPerformer {
			public ArrayList Seen = new ArrayList();
			public Func<object> Read;
			public short Version {get {return 1;}}
			public void setDefault() {}
			public int getMethodCount() {return 0;}
			public clsMethod getMethod(int index) {return null;}
			public IEvent getEventByID(int eventID) {return null;}
			/// <summary>
			/// Read runs at each call, so Seen holds one entry per run of the task, in run order.
			/// </summary>
			public void DO(clsAction objAction, object sender, EPSTDEventArgs e) {Seen.Add(Read());}
		}

		[Fact]
		public void OpensLocationWithTrimmedRootKey() {
			// Surrounding spaces and a doubled leading backslash plus a trailing backslash still
			// give the three keys of the root.
			Set(ID_RootKey, @" \\" + root + @"\ ");
			Assert.Equal(new[] {"alpha", "alphabet", "gamma"}, Sorted(Keys()));
		}

		[Fact]
		public void SearchFindsKeysAndRunsSearchFinish() {
			Recorder rec = new Recorder();
			rec.Read = () => Get(ID_KeyCount);
			// The null keeps the event parameter's starting value; the task becomes the handler
			// that runs when the search finishes.
			Do("AssignActions", null, Task(Record(rec)));
			Search("beta", enumSearchType.FullMatch, true);
			Assert.Equal(new[] {@"\alpha\beta"}, Keys());
			Assert.Equal(false, Get(ID_Canceled));
			// A single entry of 1 shows the task ran once, after the single result was already
			// counted.
			Assert.Equal(new object[] {1}, rec.Seen.ToArray());
		}

		[Fact]
		public void SearchMatchesFullOrPartialIgnoringCaseWithOrWithoutSubKeys() {
			Search("ALPHA", enumSearchType.FullMatch, true);
			Assert.Equal(new[] {@"\alpha"}, Keys());
			Search("BET", enumSearchType.PartialMatch, true);
			// Partial "BET" matches beta under alpha and alphabet; without sub-keys, only alphabet
			// is found.
			Assert.Equal(new[] {@"\alpha\beta", @"\alphabet"}, Sorted(Keys()));
			Search("BET", enumSearchType.PartialMatch, false);
			Assert.Equal(new[] {@"\alphabet"}, Keys());
		}

		[Fact]
		public void CancelPumpedDuringSearchSetsCanceled() {
			using (Control c = new Control()) {
				c.CreateControl();
				// BeginInvoke queues Cancel on this thread's message queue, so it can only run if
				// the search pumps messages while it works.
				c.BeginInvoke(new MethodInvoker(() => Do("Cancel")));
				Search("A", enumSearchType.PartialMatch, true);
				Assert.Equal(true, Get(ID_Canceled));
				// Partial "A" matches all four keys (alpha, alpha\beta, alphabet, gamma), so fewer
				// than 4 means the search stopped early.
				Assert.True(clsProperty.ToInt(Get(ID_KeyCount)) < 4);
			}
			// The same search after the cancel finds all 4 and shows Canceled false again, so
			// Canceled is reset for each new search.
			Do("Search");
			Assert.Equal(false, Get(ID_Canceled));
			Assert.Equal(4, Get(ID_KeyCount));
		}

		[Fact]
		public void MovesThroughKeysAndOpensHandSetKey() {
			string[] keys = Keys();
			Do("LastKey");
			Assert.Equal(keys[2], Get(ID_CurrentKey));
			Do("PrevKey");
			Assert.Equal(keys[1], Get(ID_CurrentKey));
			Do("FirstKey");
			Assert.Equal(keys[0], Get(ID_CurrentKey));
			Do("NextKey");
			Assert.Equal(keys[1], Get(ID_CurrentKey));
			Open(@"alpha\beta");
			Assert.Equal(@"alpha\beta", Get(ID_CurrentKey));
			Assert.Equal(new[] {"z"}, Values());
		}

		[Fact]
		public void KeyNavigationStopsAtTheEndsAndCopesWithNoResults() {
			Do("LastKey");
			Do("NextKey");
			Assert.Equal(2, Get(ID_KeyIndex));
			Do("FirstKey");
			Do("PrevKey");
			Assert.Equal(0, Get(ID_KeyIndex));
			// From index 7, past the last of 3 keys, PrevKey lands on 2. With no results, PrevKey
			// gives -1 and NextKey gives 0.
			Set(ID_KeyIndex, 7);
			Do("PrevKey");
			Assert.Equal(2, Get(ID_KeyIndex));
			Search("none", enumSearchType.FullMatch, true);
			Assert.Equal(0, Get(ID_KeyCount));
			Do("PrevKey");
			Assert.Equal(-1, Get(ID_KeyIndex));
			Do("NextKey");
			Assert.Equal(0, Get(ID_KeyIndex));
		}

		[Fact]
		public void CreatesKeysUnderRootAndCurrentKey() {
			Do("CreateNewKey", "delta");
			// CreateNewKey adds under the root, taking the key count from 3 to 4.
			Assert.Equal(4, Get(ID_KeyCount));
			Open("gamma");
			Do("CreateNewSubKey", "epsilon");
			Assert.True(Exists(@"delta"));
			Assert.True(Exists(@"gamma\epsilon"));
		}

		[Fact]
		public void DeletesKeysButRefusesKeyWithSubKeys() {
			Open("gamma");
			Do("DeleteKey");
			Assert.False(Exists("gamma"));
			Open("alpha");
			// RegistryKey refuses to delete a key that has sub-keys with an
			// InvalidOperationException; here it is reported, and beta survives.
			Assert.Contains("InvalidOperationException", Reported("DeleteKey"));
			Assert.True(Exists(@"alpha\beta"));
			Open("alpha");
			Do("DeleteKeyTree");
			Assert.False(Exists("alpha"));
		}

		[Fact]
		public void DeletesKeysFoundBySearch() {
			// Keys found by a search carry a leading backslash, and DeleteKey and DeleteKeyTree
			// accept them too.
			Search("alphabet", enumSearchType.FullMatch, true);
			Do("DeleteKey");
			Assert.False(Exists("alphabet"));
			Search("alpha", enumSearchType.FullMatch, true);
			Do("DeleteKeyTree");
			Assert.False(Exists("alpha"));
		}

		[Fact]
		public void SetsReadsAndDeletesValues() {
			Open("gamma");
			Do("SetValue", "w", "new");
			Assert.Equal(new[] {"w"}, Values());
			Assert.Equal("new", Get(ID_Value));
			// With the index cleared, naming the value by hand reads it just as picking it from
			// the list does.
			Set(ID_ValueIndex, -1);
			Set(ID_ValueName, "w");
			Assert.Equal("new", Get(ID_Value));
			Do("DeleteValue", "w");
			Assert.Equal(0, Get(ID_ValueCount));
		}

		[Fact]
		public void SearchesValueNamesValuesOrBoth() {
			Open("alpha");
			// In alpha, the name abc and the data "ABC" of y each match "ABC" ignoring case. Full
			// "B" matches neither, partial "B" matches both, and an empty search lists both
			// values.
			Set(ID_SearchValue, "ABC");
			Set(ID_SearchValueType, enumValueSearchType.Name);
			Do("SearchValue");
			Assert.Equal(new[] {"abc"}, Values());
			Set(ID_SearchValueType, enumValueSearchType.Value);
			Do("SearchValue");
			Assert.Equal(new[] {"y"}, Values());
			Set(ID_SearchValueType, enumValueSearchType.Both);
			Do("SearchValue");
			Assert.Equal(new[] {"abc", "y"}, Sorted(Values()));
			Set(ID_SearchValue, "B");
			Do("SearchValue");
			Assert.Empty(Values());
			Set(ID_SearchType, enumSearchType.PartialMatch);
			Do("SearchValue");
			Assert.Equal(new[] {"abc", "y"}, Sorted(Values()));
			Set(ID_SearchValue, "");
			Do("SearchValue");
			Assert.Equal(2, Get(ID_ValueCount));
		}

		[Fact]
		public void MovesThroughValues() {
			Open("alpha");
			Do("LastValue");
			Assert.Equal(1, Get(ID_ValueIndex));
			Do("NextValue");
			// NextValue stays on the last index 1, and a second PreviousValue stays on 0. From -1,
			// PreviousValue wraps to the last value.
			Assert.Equal(1, Get(ID_ValueIndex));
			Do("PreviousValue");
			Do("PreviousValue");
			Assert.Equal(0, Get(ID_ValueIndex));
			Do("NextValue");
			Assert.Equal(1, Get(ID_ValueIndex));
			Do("FirstValue");
			Assert.Equal(0, Get(ID_ValueIndex));
			Set(ID_ValueIndex, -1);
			Do("PreviousValue");
			Assert.Equal(1, Get(ID_ValueIndex));
		}

		[Fact]
		public void BatchRunsTaskOncePerKeyAndPerValue() {
			// The batch makes each of the three root keys current in turn, so the one
			// CreateNewSubKey action creates done under each of them.
			Do("BatchExecuteOnKeys", Task(Act("CreateNewSubKey", "done")));
			Assert.True(Exists(@"alpha\done") && Exists(@"alphabet\done") && Exists(@"gamma\done"));
			Open("alpha");
			Recorder rec = new Recorder();
			rec.Read = () => Get(ID_ValueName);
			Do("BatchExecuteOnValues", Task(Record(rec)));
			Assert.Equal(new[] {"abc", "y"}, Sorted((string[])rec.Seen.ToArray(typeof(string))));
		}

		[Fact]
		public void SetPropertyActionAndAssignedActionsReplaceEachOther() {
			clsPerformerProp prop = new clsPerformerProp();
			prop.PropertyID = ID_RootKey;
			// The property ID selects RootKey; setting it to root\alpha makes beta the only key
			// listed.
			Do("Set property", prop, root + @"\alpha");
			Assert.Equal(new[] {"beta"}, Keys());
			Recorder first = new Recorder(), second = new Recorder();
			first.Read = second.Read = () => Get(ID_KeyCount);
			Do("AssignActions", null, Task(Record(first)));
			Do("AssignActions", null, Task(Record(second)));
			Search("beta", enumSearchType.FullMatch, true);
			// After the second assignment, only the second task runs when the search finishes.
			Assert.Empty(first.Seen);
			Assert.Equal(new object[] {1}, second.Seen.ToArray());
		}

		[Fact]
		public void SavesAndLoadsThenOpensSavedLocation() {
			Set(ID_SearchKey, "gamma");
			MemoryStream ms = new MemoryStream();
			new BinaryFormatter().Serialize(ms, p);
			ms.Position = 0;
			// p is replaced, so Dispose closes the loaded performer. OnDeserialize is called
			// before any read, as the designer does after loading.
			p = (EPRegistry)new BinaryFormatter().Deserialize(ms);
			p.OnDeserialize();
			Assert.Equal(enumRegistry.HKEY_CURRENT_USER, Get(ID_Registry));
			Assert.Equal("gamma", Get(ID_SearchKey));
			Assert.Equal(new[] {"alpha", "alphabet", "gamma"}, Sorted(Keys()));
		}

		[Fact]
		public void ShowsNamesDescriptionsTextsAndIcon() {
			Assert.Equal("Registry", p.StaticTypeName);
			Assert.NotEqual("", p.StaticDescription);
			Assert.NotEqual("", p.StaticCategory);
			Assert.Equal("CurrentKey", p.GetPropertyName(ID_CurrentKey));
			Assert.StartsWith("The key name", p.GetPropertyDesc(ID_CurrentKey));
			Assert.Equal("BatchExecuteOnValues", p.getMethod(20).MethodName);
			Assert.StartsWith("Execute actions", p.getMethod(20).MethodDesc);
			Assert.Equal("SearchFinish", p.getEventNameByID(100));
			Assert.StartsWith("Occurs", p.getEventDescByID(100));
			Assert.Equal("", p.getEventNameByID(101));
			IUIText[] texts = p.GetUITexts();
			Assert.Equal("Canceled", texts[1].GetText(16));
			Assert.Equal("SearchFinish", texts[3].GetText(0));
			Assert.Equal("Search", texts[5].GetText(2));
			Assert.Equal(16, p.ImageIcon.Width);
			Assert.Equal(16, p.ImageIcon.Height);
		}

		[Theory]
		[InlineData(typeof(PropRegistryDesc), enumRegistry.HKEY_CURRENT_USER, 7, 2, "HKEY_CURRENT_USER")]
		[InlineData(typeof(PropSearchTypeDesc), enumSearchType.PartialMatch, 2, 1, "PartialMatch")]
		[InlineData(typeof(PropValueSearchTypeDesc), enumValueSearchType.Value, 3, 2, "Value")]
		public void ChoicePropertiesListSelectShowAndSave(Type descType, object value, int count, int index, string text) {
			// Each choice descriptor makes its own property type; setProperty returns true because
			// the value differs from the starting one.
			clsPropertyDesc d = (clsPropertyDesc)Activator.CreateInstance(descType);
			Assert.True(d.objProperty.setProperty(value));
			Assert.Equal(count, d.GetSelectionList().Length);
			Assert.Equal(index, d.SelectIndex());
			Assert.Equal(text, d.ToDispString());
			Assert.False(d.allowInPlaceEditing());
			MemoryStream ms = new MemoryStream();
			new BinaryFormatter().Serialize(ms, d.objProperty);
			ms.Position = 0;
			Assert.Equal(value, ((clsProperty)new BinaryFormatter().Deserialize(ms)).getCoreValue());
		}

		[Theory]
		[InlineData(typeof(PropRegistryDesc), enumRegistry.HKEY_LOCAL_MACHINE)]
		[InlineData(typeof(PropSearchTypeDesc), enumSearchType.FullMatch)]
		[InlineData(typeof(PropValueSearchTypeDesc), enumValueSearchType.Both)]
		public void ChoicePropertiesRefuseInvalidValuesAndFallBack(Type descType, object fallback) {
			clsPropertyDesc d = (clsPropertyDesc)Activator.CreateInstance(descType);
			clsProperty prop = d.objProperty;
			object before = prop.getCoreValue();
			// null, a string and an enum value of 99 are each refused, leaving the value
			// unchanged; the one-argument constructor turns each into the fallback.
			foreach (object bad in new[] {null, "x", Enum.ToObject(fallback.GetType(), 99)}) {
				Assert.False(prop.setProperty(bad));
				Assert.Equal(before, prop.getCoreValue());
				Assert.Equal(fallback, ((clsProperty)Activator.CreateInstance(prop.GetType(), bad)).getCoreValue());
			}
			SerializationInfo info = new SerializationInfo(prop.GetType(), new FormatterConverter());
			// A saved "d" of 99 is fed straight to the protected loading constructor, which then
			// yields the fallback.
			info.AddValue("d", 99);
			clsProperty loaded = (clsProperty)Activator.CreateInstance(prop.GetType(),
				System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null,
				new object[] {info, new StreamingContext()}, null);
			Assert.Equal(fallback, loaded.getCoreValue());
		}

		[Fact]
		public void ErrorsInsideActionsAreReportedNotThrown() {
			// With ReadOnly set, writing a value ends in UnauthorizedAccessException, which is
			// reported, and gamma stays without values.
			Set(ID_ReadOnly, true);
			Open("gamma");
			Assert.Contains("UnauthorizedAccessException", Reported("SetValue", "w", "new"));
			Assert.Empty(Values());
		}
	}
}
