// Test stand-in (see System.Printing.csproj): the print queue that a label or report printer keeps
// for the session. No printer is reached in the tests, so the queue stays unset.
namespace System.Printing
{
    public class PrintQueue
    {
    }
}
