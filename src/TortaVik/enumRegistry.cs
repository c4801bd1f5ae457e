/*
 * Lists the seven Windows registry root hives by their standard key names.
 */
using Microsoft.Win32;

namespace TortaVik {
	public enum enumRegistry {
		HKEY_CLASSES_ROOT,
		HKEY_CURRENT_CONFIG,
		HKEY_CURRENT_USER,
		HKEY_DYN_DATA,
		HKEY_LOCAL_MACHINE,    
		HKEY_PERFORMANCE_DATA,
		HKEY_USERS,    
		
	}
}
