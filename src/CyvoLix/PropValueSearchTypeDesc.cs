/*
 * Describes the value-search-type property for selection editing. A static table maps Both, Name
 * and Value to their display names at indices 0 to 2, and every lookup scans it in that order.
 * clsInit supplies the PropValueSearchType whose core value ToDispString and SelectIndex read.
 */
using System;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using CyvoLix;

namespace CyvoLix {
	//-- PropValueSearchType

	public class PropValueSearchTypeDesc : clsPropertyDesc,ICloneable {
		private static stPropertySelection[] selects;
		static PropValueSearchTypeDesc() {
			selects=new stPropertySelection[3];
			selects[0].sName = "Both";
			selects[0].Value = enumValueSearchType.Both;
			selects[1].sName = "Name";
			selects[1].Value = enumValueSearchType.Name;
			selects[2].sName = "Value";
			selects[2].Value = enumValueSearchType.Value;
		}
		public static string ToString(object v) {
			// Starts empty so that a castable value with no table entry returns "".
			string s = "";
			try {
				enumValueSearchType x = (enumValueSearchType)v;
				for(int i=0;i<selects.Length;i++) {
					if(x==(enumValueSearchType)selects[i].Value) {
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
			objProperty = new PropValueSearchType();
		}
		public PropValueSearchTypeDesc() {}
		public PropValueSearchTypeDesc(int idx,bool common,object sample) :base(idx,common,sample) {}
		/// <summary>
		/// Null and values of another type, whose cast throws and is swallowed, both count as
		/// invalid.
		/// </summary>
		public static bool IsValidValue(object x) {
			if(x==null)
				return false;
			bool fret = false;
			try {
				enumValueSearchType rx = (enumValueSearchType)x;
				for(int i=0;i<selects.Length;i++) {
					if((enumValueSearchType)selects[i].Value == rx) {
						fret = true;
						break;
					}
				}
			} catch{}
			return fret;
		}
		public override int SelectIndex() {
			// An invalid core value is coerced to Both, so it selects index 0 rather than reaching
			// -1.
			enumValueSearchType x = PropValueSearchType.ToValueSearchType(objProperty.getCoreValue());
			for(int i=0;i<selects.Length;i++) {
				if((enumValueSearchType)selects[i].Value == x) {
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// Hands out the shared static array itself rather than a copy.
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
