/*
 * Saves and restores ScriptActionSettings; each operation has one overload that takes a file name
 * and one that does not.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Link.CSharpActions.Actions;
namespace PriraVik.Desktop.Link.CSharpActions.Backup
{
    public interface ICSharpScriptBackup
    {
        void Backup(ScriptActionSettings bk);
        void Backup(ScriptActionSettings bk, string fileName);

        ScriptActionSettings Restore();
        ScriptActionSettings Restore(string fileName);
    }
}
