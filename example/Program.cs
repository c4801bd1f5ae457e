/*
 * Drives a registry performer as the designer would: it sets the search properties from the
 * command line, runs Search, and then steps through the found keys and each key's values by
 * running the First and Next methods and reading properties back after each step.
 */
using System;
using CyvoLix;
using TortaVik;

namespace Example {
	/// <summary>
	/// Does the designer's part: creates the performer, sets its properties, runs its methods as
	/// actions and reads its properties back.
	/// Usage: Example HIVE ROOTKEY SEARCHTEXT, for example HKEY_CURRENT_USER Software\Demo Sub
	/// </summary>
	class Program {
		static IPerformer performer = new EPRegistry();
		static IProperties props = (IProperties)performer;
		static EPSTDEventArgs args = new EPSTDEventArgs(0);

		/// <summary>
		/// Looks up a property's index by exact name, in a linear scan, and returns -1 when no
		/// property has that name.
		/// </summary>
		static int Prop(string name) {
			for (int i = 0; i < props.Count; i++)
				if (props.GetPropertyName(i) == name)
					return i;
			return -1;
		}
		static object Get(string name) {
			return props.getProperty(Prop(name), null);
		}
		static void Run(string method) {
			// Runs every method whose name matches, not only the first one, each as a new action
			// sharing args with event ID 0.
			for (int i = 0; i < performer.getMethodCount(); i++) {
				clsMethod m = performer.getMethod(i);
				if (m.MethodName == method)
					performer.DO(new clsAction(m), performer, args);
			}
		}

		static void Main(string[] argv) {
			performer.setDefault();
			// Enum.Parse throws on a hive name that is not an enumRegistry member, and fewer than
			// three arguments throw on argv.
			props.setProperty(Prop("Registry"), null, Enum.Parse(typeof(enumRegistry), argv[0]));
			props.setProperty(Prop("RootKey"), null, argv[1]);
			props.setProperty(Prop("SearchKey"), null, argv[2]);
			props.setProperty(Prop("SearchType"), null, enumSearchType.PartialMatch);
			Run("Search");
			int nKeys = clsProperty.ToInt(Get("KeyCount"));
			Console.WriteLine("KeyCount: " + nKeys);
			for (int k = 0; k < nKeys; k++) {
				// The first pass runs FirstKey and each later pass runs NextKey, so k only counts
				// steps.
				Run(k == 0 ? "FirstKey" : "NextKey");
				Console.WriteLine(Get("CurrentKey"));
				int nValues = clsProperty.ToInt(Get("ValueCount"));
				for (int v = 0; v < nValues; v++) {
					Run(v == 0 ? "FirstValue" : "NextValue");
					Console.WriteLine("\t" + Get("ValueName") + " = " + Get("Value"));
				}
			}
		}
	}
}
