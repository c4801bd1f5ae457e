// Stands in for the designer's SDK (CyvoLix), which is not available: only the members that the
// project calls, each doing its work.
using System;
using System.Runtime.Serialization;

namespace CyvoLix {
	/// <summary>
	/// Saves a performer's version and each of its property objects, and loads them back.
	/// </summary>
	public class clsPerformerSerializer {
		private IPerformer objPerformer;
		/// <summary>
		/// The version read by Load.
		/// </summary>
		public short VERSION;

		public clsPerformerSerializer(IPerformer performer) {
			objPerformer = performer;
		}
		public void Save(SerializationInfo info, StreamingContext context) {
			info.AddValue("VERSION", objPerformer.Version);
			IProperties props = (IProperties)objPerformer;
			for (int i = 0; i < props.Count; i++)
				info.AddValue("P" + i, props.GetDescObject(i).objProperty);
		}
		public void Load(SerializationInfo info, StreamingContext context) {
			VERSION = info.GetInt16("VERSION");
			IProperties props = (IProperties)objPerformer;
			for (int i = 0; i < props.Count; i++)
				props.GetDescObject(i).objProperty = (clsProperty)info.GetValue("P" + i, typeof(clsProperty));
		}
	}
}
