/*
 * Describes the registry-hive property for selection editing. A static seven-entry table lists
 * each enumRegistry hive with its display name. Name lookup, validation and index search all scan
 * it in that order. clsInit creates the PropRegistry whose core value the instance methods read.
 */
using System;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using CyvoLix;

namespace TortaVik {
	//-- PropRegistry

	public class PropRegistryDesc : clsPropertyDesc,ICloneable {
		private static stPropertySelection[] selects;
		static PropRegistryDesc() {
			selects=new stPropertySelection[7];
			selects[0].sName = "HKEY_CLASSES_ROOT";
			selects[0].Value = enumRegistry.HKEY_CLASSES_ROOT;
			selects[1].sName = "HKEY_CURRENT_CONFIG";
			selects[1].Value = enumRegistry.HKEY_CURRENT_CONFIG;
			selects[2].sName = "HKEY_CURRENT_USER";
			selects[2].Value = enumRegistry.HKEY_CURRENT_USER;
			selects[3].sName = "HKEY_DYN_DATA";
			selects[3].Value = enumRegistry.HKEY_DYN_DATA;
			selects[4].sName = "HKEY_LOCAL_MACHINE";
			selects[4].Value = enumRegistry.HKEY_LOCAL_MACHINE;
			selects[5].sName = "HKEY_PERFORMANCE_DATA";
			selects[5].Value = enumRegistry.HKEY_PERFORMANCE_DATA;
			selects[6].sName = "HKEY_USERS";
			selects[6].Value = enumRegistry.HKEY_USERS;
		}
		public static string ToString(object v) {
			// Stays empty for a castable value that has no table entry.
			string s = "";
			try {
				enumRegistry x = (enumRegistry)v;
				for(int i=0;i<selects.Length;i++) {
					if(x==(enumRegistry)selects[i].Value) {
						s = selects[i].sName;
						break;
					}
				}
			} catch(Exception ex) {
				s = ex.Message;
			}
			return s;
		}
		object ICloneable.Clone() {return base.Clone2();}
		protected override void clsInit() {
			objProperty = new PropRegistry();
		}
		public PropRegistryDesc() {}
		public PropRegistryDesc(int idx,bool common,object sample) :base(idx,common,sample) {}
		/// <summary>
		/// A failed cast is swallowed, so a wrong type is simply reported as invalid instead of
		/// throwing.
		/// </summary>
		public static bool IsValidValue(object x) {
			// Null is turned away before the cast.
			if(x==null)
				return false;
			bool fret = false;
			try {
				enumRegistry rx = (enumRegistry)x;
				for(int i=0;i<selects.Length;i++) {
					if((enumRegistry)selects[i].Value == rx) {
						fret = true;
						break;
					}
				}
			} catch{}
			return fret;
		}
		public override int SelectIndex() {
			// An invalid core value becomes HKEY_LOCAL_MACHINE, which sits at index 4, so -1 is
			// not reached from a coerced value.
			enumRegistry x = PropRegistry.ToRegistry(objProperty.getCoreValue());
			for(int i=0;i<selects.Length;i++) {
				if((enumRegistry)selects[i].Value == x) {
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// Returns the shared static array, not a copy, so changes by a caller reach every
		/// instance.
		/// </summary>
		public override stPropertySelection[] GetSelectionList()
			{return selects;}
		public override bool allowInPlaceEditing() {
			return false;
		}
		public override string ToDispString() {
			return ToString(objProperty.getCoreValue());
		}
	}
}
