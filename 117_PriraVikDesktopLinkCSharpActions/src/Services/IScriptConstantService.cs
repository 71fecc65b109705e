/*
 * Contract for named script constants: Load and Save handle the whole ScriptConstant list, Get
 * returns it, and GetConstant looks up one value by name.
 */
using System.Collections.Generic;
using System.Windows;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;

namespace PriraVik.Desktop.Link.CSharpActions.Services
{
    public interface IScriptConstantService
    {
        string GetConstant(string name);

        List<ScriptConstant> Get();

        void Save(List<ScriptConstant> c);

        void Load();

    }

}
