namespace PriraVik.Scale.QubeVu.Models
{
    /// <summary>
    /// What a read takes from the station: DIMS (0) the dimensions alone, DIMS_WEIGHT the
    /// dimensions and the weight shown on its scale.
    /// </summary>
    public enum Mode
    {
        DIMS,
        DIMS_WEIGHT
    }
}
