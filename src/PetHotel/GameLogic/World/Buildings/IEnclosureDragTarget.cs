/*
 * Enclosure drag target that reports its DragTargetType and switches its highlight on or off.
 */
namespace PetHotel.GameLogic.World.Buildings
{
	public interface IEnclosureDragTarget
	{
		DragTargetType DragTarget { get; }
		void ShowHighlight(bool show);
	}
}
