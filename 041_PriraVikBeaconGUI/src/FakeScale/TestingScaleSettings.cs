/*
 * Empty serializable settings type that the mock scale casts its settings to.
 */
namespace PriraVik.Beacon.GUI.FakeScale
{
    [System.Serializable]
    public class TestingScaleSettings
    {
        public TestingScaleSettings()
        {
        }
    }
}
