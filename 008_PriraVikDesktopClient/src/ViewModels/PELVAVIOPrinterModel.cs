/*
 * A bindable view model for one printer's output settings: queue, print path, save path,
 * print/save mode and, for label printers, a label type. The constructors fill it from a
 * ReportPrinter or LabelPrinter record and match the queue name against a given printer list. Save
 * then writes the current values back into a PrinterSettings store under keys the caller chooses.
 * Every property setter raises PropertyChanged so bound views refresh.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PrinterSettings = PriraVik.Client.Infrastructure.Settings.PrinterSettings;

namespace PriraVik.Desktop.Client.ViewModels
{
	public class PELVAVIOPrinterModel : INotifyPropertyChanged
	{
		private PrinterItem _Printer;
		private string _PrintUNC;
		private string _SaveUNC;
		private PrintSaveType _PrintSaveType;
		public LabelPrinterTypes LabelType
		{
			get { return _LabelType; }
			set
			{
				_LabelType = value;
				OnPropertyChanged("LabelType");
			}
		}

		public PrintSaveType PrintSaveType
		{
			get { return _PrintSaveType; }
			set
			{
				_PrintSaveType = value;
				OnPropertyChanged("PrintSaveType");
				// SaveEnabled has no setter of its own and is derived from PrintSaveType, so its
				// change notice has to be raised here.
				OnPropertyChanged("SaveEnabled");
			}
		}

		public bool SaveEnabled
		{
			get
			{
                // Only the LabelFileSave and BothLabelSaveAndPrint modes enable saving; every
                // other mode returns false.
                if (PrintSaveType == PrintSaveType.LabelFileSave || PrintSaveType == PrintSaveType.BothLabelSaveAndPrint)
                    return true;
                else
                    return false;
			}
		}

		public string SaveUNC
		{
			get { return _SaveUNC; }
			set
			{
				_SaveUNC = value;
				OnPropertyChanged("SaveUNC");
			}
		}


		public string PrintUNC
		{
			get { return _PrintUNC; }
			set
			{
				_PrintUNC = value;
				OnPropertyChanged("PrintUNC");
			}
		}

		public PrinterItem Printer
		{
			get { return _Printer; }
			set
			{
				_Printer = value;
				OnPropertyChanged("Printer");
			}
		}
        LabelPrinterTypes _LabelType;
        /// <summary>
        /// An empty or null key skips its value, so the empty default for key_labelType leaves the
        /// label type unwritten, as suits report printers.
        /// </summary>
        public void Save(PrinterSettings p,string key_queueName,string key_PrintSaveType, string key_labelPrintPath, string key_labelSavePath, string key_labelType = "")
        {
            // The queue name is written only when a Printer is set; the other values rely on
            // SetItem's own key check.
            if (Printer != null && !string.IsNullOrEmpty(key_queueName)) SetItem(key_queueName, Printer.PrinterFullName, p);
            SetItem(key_PrintSaveType, _PrintSaveType, p);
            SetItem(key_labelPrintPath, this.PrintUNC, p);
            SetItem(key_labelSavePath, this.SaveUNC, p);
            SetItem(key_labelType, LabelType, p);

        }
        private void SetItem(string id,object v,PrinterSettings p)
        {
            // With a null settings store nothing is written.
            if (String.IsNullOrEmpty(id)) return;
            if(p != null)
            {
                var s = p.GetSettingItem(id);
                // A null value is stored as an empty string; all other values are stored through
                // ToString, so enums are saved by name.
                if (v == null) v = "";
                s.Value = v.ToString();
            }
        }

        public PELVAVIOPrinterModel(ReportPrinter rp,List<PrinterItem> p)
        {
            SaveUNC = rp.SaveUNCPath;
            PrintUNC = rp.PrinterUNC ;
            PrintSaveType = rp.SavePrintType;
            // A stand-alone PrinterItem keeps the stored queue name even when no listed printer
            // matches. If one matches, the first listed item with that exact PrinterFullName
            // replaces it.
            Printer = new PrinterItem();
            Printer.PrinterFullName = rp.QueueName;
            if(p != null && p.Count(k => k.PrinterFullName == rp.QueueName) > 0)
            {
                Printer = p.First(k => k.PrinterFullName == rp.QueueName);
            }
        }
        public PELVAVIOPrinterModel(LabelPrinter rp, List<PrinterItem> p)
        {
            SaveUNC = rp.SaveUNCPath;
            PrintUNC = rp.PrinterUNC;
            PrintSaveType = rp.SavePrintType;
            Printer = new PrinterItem();
            Printer.PrinterFullName = rp.QueueName;
            LabelType = rp.LabelType;
            if (p != null && p.Count(k => k.PrinterFullName == rp.QueueName) > 0)
            {
                Printer = p.First(k => k.PrinterFullName == rp.QueueName);
            }
        }
        public PELVAVIOPrinterModel()
        {
            // A new model starts with this label type, empty paths and a blank printer.
            LabelType = LabelPrinterTypes.ThermalOutboundSmartPostLabel;
            PrintUNC = "";
            SaveUNC = "";
            Printer = new PrinterItem();
        }

        public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string propertyName)
		{
			// Without subscribers the event is null, so raising it is skipped.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
    }
}
