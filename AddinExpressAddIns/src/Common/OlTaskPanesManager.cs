/*
 * Keeps one lazily created manager that owns the add-in's Outlook forms manager and finds or
 * registers form items by form type. The static GetItem and GetFormsManager create the single
 * instance on first use and then read FormsManager. FormsManager is built only once a current
 * add-in module exists, has its non-public state primed through reflection, and runs its
 * initialization when no Outlook hook is set yet. The static entry points swallow exceptions and
 * return null instead.
 */
using System;
using AddinExpress.OL;
using System.Reflection;
using AddinExpress.MSO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Design;

namespace AddinExpress.AddIns.Common {
	[ComVisible(false)]
	public class OlTaskPanesManager {
		private OBDELIXOlFormsManager formsManager;
		protected static OlTaskPanesManager instance = null;
		private OBDELIXAddinModule module;
		/// <summary>
		/// Re-reads the current add-in module on each access until it is non-null, then keeps the
		/// cached value.
		/// </summary>
		private OBDELIXAddinModule Module {
			get {
				if (module == null) {
					module = OBDELIXAddinModule.CurrentInstance;
				}
				return module;
			}
		}
		/// <summary>
		/// Returns null while no module exists, so every caller must handle null; once built, the
		/// forms manager is cached and reused.
		/// </summary>
		internal OBDELIXOlFormsManager FormsManager {
			get {
				if (Module != null && formsManager == null) {
					formsManager = new OBDELIXOlFormsManager(Module.GetContainer());
					formsManager.SetOwner(Module);
					formsManager.VisualStyle = OBDELIXOlVisualStyle.xoVSOfficeXP;
					// Writes -1 into the manager's non-public currentViewID field through
					// reflection; if the library has no field of that name, this call throws.
					formsManager.GetType().InvokeMember("currentViewID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetField, null, formsManager, new object[] { -1 }); 
					// The non-public DoAddinInitialize is skipped when the OutlookHook property
					// already reads non-null.
					if (formsManager.GetProperty("OutlookHook") == null) { 
						formsManager.InvokeMethod("DoAddinInitialize", this, null);
					}
				}
				return formsManager;
			}
		}

		/// <summary>
		/// Removes all forms through the non-public DeleteAllForms before disposing; if any step
		/// throws, the exception is swallowed and formsManager keeps its old reference.
		/// </summary>
		private void DisposeInternal() {
			if (formsManager != null) {
				try {
					formsManager.GetType().InvokeMember("DeleteAllForms", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.NonPublic, null, formsManager, new object[0]);
					formsManager.Dispose();
					formsManager = null;
				} catch (Exception) { }
			}
		}

		public static void Dispose() {
			if (instance != null) {
				instance.DisposeInternal();
			}
		}

		internal static OlTaskPanesManager GetInstance() {
			if (instance == null) {
				instance = new OlTaskPanesManager();
			}
			return instance;
		}

		/// <summary>
		/// An existing but inactive first instance is shown and activated whatever visibility says;
		/// only when no instance exists does visibility decide whether to look it up again and
		/// activate it.
		/// </summary>
		internal static void ShowTaskPane(OBDELIXOlFormsCollectionItem item, bool visibility) {
			if (item != null) {
				OBDELIXOlForm form = item.FormInstances(0);
				if (form != null) {
					if (!form.Active) {
						form.Show();
						form.Activate();
					}
				} else {
					if (visibility) {
						if (item.FormInstances(0) != null) {
							item.FormInstances(0).Activate();
						}
					}
				}
			}
		}


		/// <summary>
		/// Returns the first item whose FormClassName equals formType.FullName, or adds a new one
		/// whose non-public formClassName field is set before InitItem runs. Any exception yields
		/// null, including the null FormsManager case when no module exists.
		/// </summary>
		private OBDELIXOlFormsCollectionItem GetItemInternal(Type formType, Action<OBDELIXOlFormsCollectionItem> InitItem) {
			try {
				OBDELIXOlFormsCollectionItem item = null;
				foreach (OBDELIXOlFormsCollectionItem i in FormsManager.Items) {
					if (i.FormClassName == formType.FullName) {
						item = i;
						break;
					}
				}
				if (item == null) {
					// The module field is already filled here, because reading FormsManager above
					// only succeeds with a non-null Module.
					item = FormsManager.Items.Add(new OBDELIXOlFormsCollectionItem(module.GetContainer()));
					item.SetField("formClassName", formType.FullName); 
					if (InitItem != null) {
						InitItem(item);
					}
				}
				return item;
			} catch (Exception) {
			}
			return null;
		}

		public static OBDELIXOlFormsCollectionItem GetItem(Type formType, Action<OBDELIXOlFormsCollectionItem> InitItem) {
			try {
				return GetInstance().GetItemInternal(formType, InitItem);
			} catch (Exception) { }
			return null;
		}

		public static OBDELIXOlFormsManager GetFormsManager() {
			try {
				return GetInstance().FormsManager;
			} catch (Exception) { }
			return null;
		}

		public OlTaskPanesManager() {

		}
	}

	/// <summary>
	/// Each helper looks up a non-public instance member on the object's runtime type; an unknown
	/// name makes the lookup return null, so the following call throws NullReferenceException.
	/// </summary>
	[ComVisible(false)]
    static class Extensions {
        public static void SetField(this object obj, string fieldName, object value) {
            obj.GetType().GetField(fieldName,
                BindingFlags.NonPublic | BindingFlags.Instance).SetValue(obj, value);
        }
        public static object GetField(this object obj, string fieldName) {
            return obj.GetType().GetField(fieldName,
                BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }
        public static object GetProperty(this object obj, string propertyName) {
            return obj.GetType().GetProperty(propertyName,
                BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj, null);
        }
        public static void SetProperty(this object obj, string propertyName, object value) {
            obj.GetType().GetProperty(propertyName,
                BindingFlags.NonPublic | BindingFlags.Instance).SetValue(obj, value, null);
        }
        public static object InvokeMethod(this object obj, string methodName, params object[] args) {
            return obj.GetType().InvokeMember(methodName,
                BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null, obj, args);
        }
    }
}
