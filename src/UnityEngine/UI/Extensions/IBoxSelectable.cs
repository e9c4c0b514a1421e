/*
 * Box-selection contract: selected and preSelected flags plus the object's Transform.
 */
namespace UnityEngine.UI.Extensions {
	public interface IBoxSelectable {
		bool selected {
			get;
			set;
		}
		bool preSelected {
			get;
			set;
		}
		Transform transform { get; }
	}
}
