/*
 * Produces C# script text, either from a type or from a list of output items.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IGenerateCSharpScript
    {
        string GetScript(Type t);
        string GetScript(List<ScriptOutputItem> items);
    }
}
