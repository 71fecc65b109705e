// The members of a label item that BaseLabelItem.setBase reads from
// another item.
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
