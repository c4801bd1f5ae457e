// Stands in for the designer's SDK (CyvoLix), which is not available: only the members that the
// project calls, each doing its work.
using System;

namespace CyvoLix {
	/// <summary>
	/// The designer's globals.
	/// </summary>
	public class clsAppGlobals {
		public static clsUIText objUIText = new clsUIText();
		public static bool RunMode;
		/// <summary>
		/// Set by the designer: loads the action (true) or the task (false) with the given ID.
		/// </summary>
		public static Func<bool, int, clsTask> OnLoadEventHandler;

		/// <summary>
		/// Reports the exception on standard error instead of throwing it.
		/// </summary>
		public static void NotifyException(object sender, Exception ex) {
			Console.Error.WriteLine(ex.GetType().Name + ": " + ex.Message);
		}
	}

	/// <summary>
	/// The designer's text bundles.
	/// </summary>
	public class ep {
		public static clsUIMessages objCtrlTypes = new clsUIMessages(9, 0, "ep", 0, "Toolbox categories");

		static ep() {
			string[] names = {"Basic", "Containers", "Menus", "Data", "Files", "Graphics", "Media", "Network", "System"};
			for (ushort i = 0; i < names.Length; i++)
				objCtrlTypes.SetDefault(i, names[i]);
		}
	}

	public interface IUIText {
		string GetText(ushort id);
	}

	/// <summary>
	/// The text service. The stand-in has one language, so each text is its bundle's default.
	/// </summary>
	public class clsUIText {
		public string GetText(IUIText bundle, ushort id) {
			return bundle.GetText(id);
		}
	}

	/// <summary>
	/// A bundle of texts with their defaults.
	/// </summary>
	public class clsUIMessages : IUIText {
		private string[] texts;

		/// <summary>
		/// The category, type name, base ID and name place the bundle in the designer's language
		/// files, which the stand-in does not have.
		/// </summary>
		public clsUIMessages(int count, ushort catID, string typeName, int baseID, string name) {
			texts = new string[count];
		}
		public void SetDefault(ushort id, string text) {
			texts[id] = text;
		}
		public string GetText(ushort id) {
			return id < texts.Length && texts[id] != null ? texts[id] : "";
		}
	}
}
