/*
 * Declares the serializable class ImportFileTranslator, which has only a public parameterless
 * constructor and no fields or properties.
 */
using PriraVik.Client.Infrastructure.Adapters;
using Unity;
using System;

using PriraVik.Client.Infrastructure.WPF.Behaviour;
using System.Windows;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace PriraVik.Desktop.File.Translator.Models
{
    [Serializable]
    public class ImportFileTranslator
    {




        public ImportFileTranslator()
        {
        }
    }
}
