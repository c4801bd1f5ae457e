/*
 * Declares two option sets: full or partial matching, and comparing names, values or both.
 */
namespace CyvoLix {
	public enum enumSearchType {
		FullMatch,
		PartialMatch,
	}

	public enum enumValueSearchType {
		Name,
		Value,
		Both,
	}
}
