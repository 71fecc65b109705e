namespace PriraVik.Desktop.Link.CSharpActions.Services
{
    /// <summary>
    /// One named script constant: scripts refer to Name and get Value.
    /// </summary>
    public class ScriptConstant
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
