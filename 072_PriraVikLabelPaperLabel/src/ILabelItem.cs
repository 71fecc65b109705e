// Written from its callers: BaseLabelItem.setBase reads these
// members from another item.
namespace PriraVik.Label.PaperLabel
{
    /// <summary>
    /// The parts a label item shares with another item placed from it.
    /// </summary>
    public interface ILabelItem
    {
        Colors Colors { get; }
        string UniqueId { get; }
        Position Position { get; }
        Rotations Rotation { get; }
    }
}
