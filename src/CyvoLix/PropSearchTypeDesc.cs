/*
 * Describes the search-type property for selection editing. A static two-entry table pairs each
 * enumSearchType value with its display name, and the name lookup, validation and index search all
 * scan that table in order. clsInit creates the PropSearchType whose core value the instance
 * methods read.
 */
using System;

namespace CyvoLix {
	//-- PropSearchType

	public class PropSearchTypeDesc : clsPropertyDesc,ICloneable {
		private static stPropertySelection[] selects;
		static PropSearchTypeDesc() {
			selects=new stPropertySelection[2];
			selects[0].sName = "FullMatch";
			selects[0].Value = enumSearchType.FullMatch;
			selects[1].sName = "PartialMatch";
			selects[1].Value = enumSearchType.PartialMatch;
		}
		public static string ToString(object v) {
			// A value that cannot be cast to enumSearchType, null included, yields the exception
			// message; a castable value missing from the table yields the empty string.
			string s = "";
			try {
				enumSearchType x = (enumSearchType)v;
				for(int i=0;i<selects.Length;i++) {
					if(x==(enumSearchType)selects[i].Value) {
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
			objProperty = new PropSearchType();
		}
		public PropSearchTypeDesc() {}
		public PropSearchTypeDesc(int idx,bool common,object sample) :base(idx,common,sample) {}
		public static bool IsValidValue(object x) {
			if(x==null)
				return false;
			bool fret = false;
			try {
				enumSearchType rx = (enumSearchType)x;
				for(int i=0;i<selects.Length;i++) {
					if((enumSearchType)selects[i].Value == rx) {
						fret = true;
						break;
					}
				}
			} catch{}
			return fret;
		}
		public override int SelectIndex() {
			// Coercion maps an invalid core value to FullMatch, which is in the table, so it
			// selects index 0.
			enumSearchType x = PropSearchType.ToSearchType(objProperty.getCoreValue());
			for(int i=0;i<selects.Length;i++) {
				if((enumSearchType)selects[i].Value == x) {
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// Returns the shared static array itself, so a caller that changes it changes it for every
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
