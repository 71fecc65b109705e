/*
 * Generates sample integration source text from a paper label design, either in classic Visual
 * Basic syntax (On Error, Set, MsgBox) or in C#. VB and CSharp both start by calling
 * processFieldList, which walks the label's items through GetFieldData and AddField to gather at
 * most one field entry per integration ID. Each generator then emits the same sequence: the
 * profile name, one AddIntegrationFields call per field, a placeholder label file, one block per
 * Table item, pick ticket creation, printer and save settings, LoadProfile and Create. Each
 * generator builds its text in its own StringBuilder and returns it. The only outside state either
 * one changes is the label's Name, which is filled in when blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PriraVik.Label.PaperLabel
{
    public static class BuildCode
    {
        public static string VB(PaperLabel pl)
        {
            StringBuilder text = new StringBuilder();
            List<field> fields = processFieldList(pl);
            string nl = Environment.NewLine;
            string tab = "\t";
            // Holds the names of the object variables the generated Sub declares, in declaration
            // order. The Release block at the end emits one "Set ... = NOTHING" per entry, so any
            // new object Dim must also be added here to be released.
            List<string> varDefs = new List<string>();

            text.Append(tab).Append("' ----------------------------------------").Append(nl);
            text.Append(tab).Append("' This is example code and requires your modification").Append(nl);
            text.Append(tab).Append("' Requires reference to: PriraVik Pickticket Printer").Append(nl);
            text.Append(tab).Append("' Requires the registration of PriraVik.Label.PaperLabelPrinter.tlb which can be accomplished through").Append(nl);
            text.Append(tab).Append("' DOS or from the configuration menu of the Pick Ticket Designer within the PriraVik Client Desktop Shell").Append(nl);
            text.Append(tab).Append("' Generated at: " + DateTime.Now.ToString()).Append(nl);
            text.Append(tab).Append("' ----------------------------------------").Append(nl).Append(nl);

            // let's start coding
            text.Append("Private Sub BuildSampleLabels()").Append(nl);
            // The generated handler at eh: shows the error and then does "Resume Release". Objects
            // are therefore released both after a normal run and after an error.
            text.Append("On Error GoTo eh:").Append(nl);

            // The placeholder is written into the passed label itself, so the caller's PaperLabel
            // keeps it after the call; CSharp does the same.
            if (pl.Name == null || pl.Name.Trim() == "")
                pl.Name = "*** WARNING PROFILE NOT SAVED SO IT HAS NO NAME ****";

            text.Append(tab).Append("Dim profileName As String").Append(nl);
            text.Append(tab).Append("profileName = \"" + pl.Name + "\"").Append(nl);

            varDefs.Add("data");
            text.Append(tab).Append("Dim data As PriraVik_Label_PaperLabelPrinter.IntegrationData").Append(nl);
            text.Append(tab).Append("Set data = New PriraVik_Label_PaperLabelPrinter.IntegrationData").Append(nl);

            text.Append(tab).Append("' ----------------------------------------").Append(nl);
            text.Append(tab).Append("' populate our data fields for integration").Append(nl);
            text.Append(tab).Append("' ----------------------------------------").Append(nl).Append(nl);

            // A field's Comment can hold several lines joined with '\n' by AddField. Splitting
            // here gives one comment line per label item that shares the ID: "A(Text
            // Item)\nB(Barcode Item)" becomes two ' lines above a single AddIntegrationFields
            // call.
            foreach (field fld in fields)
            {
                foreach (string cmm in fld.Comment.Split('\n'))
                {
                    text.Append(tab).Append("' ").Append(cmm).Append(nl);
                }
                text.Append(tab);
                text.Append(" data.AddIntegrationFields ");
                text.Append(fld.ID);
                // DataCodeText is inserted verbatim as the value expression, so it must already be
                // valid in the target language. When it is null or empty, the quoted placeholder
                // "YourData" is emitted instead.
                if (fld.DataCodeText != null && fld.DataCodeText != "")
                {
                    text.Append(", " + fld.DataCodeText);
                }
                else
                {
                    text.Append(", \"YourData\"");
                }
                text.Append("");
                text.Append(nl);
                text.Append(nl);
            }

            text.Append(tab).Append("' ----------------------------------------").Append(nl);
            text.Append(tab).Append("' populate our labels").Append(nl);
            text.Append(tab).Append("' ----------------------------------------").Append(nl);
            text.Append(tab).Append("data.AddLabelFile \"C:\\\\SomeLabelFile.PNG\"").Append(nl);
            text.Append(nl);

            text.Append(tab).Append("' ----------------------------------------").Append(nl);
            text.Append(tab).Append("' populate our table data").Append(nl);
            text.Append(tab).Append("'    If this was a real life example you would iterate through a DataTable or some other collection of data.").Append(nl);
            text.Append(tab).Append("' ----------------------------------------").Append(nl);
            text.Append(nl);

            // find our table.. should be only one
            foreach (object obj in pl.LabelItems)
            {
                // Every Table among the top-level items gets its own block. Its NickName is used
                // directly as the VB variable name, with a "_row" variable beside it, and both
                // names are added to varDefs for release.
                if (obj is Table)
                {
                    Table table = (Table)obj;
                    string TableVName = table.NickName;
                    varDefs.Add(TableVName);
                    text.Append(nl);
                    text.Append(tab).Append("' ---------------------------------------").Append(nl);
                    text.Append(tab).Append("' Adding table " + TableVName).Append(nl);
                    text.Append(tab).Append("Dim " + TableVName + " As New PriraVik_Label_PaperLabelPrinter.TableData").Append(nl);
                    text.Append(tab).Append(TableVName + ".IntegrationID = " + table.TableIntegrationID.ToString() + " ").Append(nl);

                    text.Append(nl);

                    string tabbed_twice = tab + tab;

                    varDefs.Add(TableVName + "_row");
                    text.Append(tabbed_twice).Append("Dim " + TableVName + "_row As PriraVik_Label_PaperLabelPrinter.TableRowData").Append(nl);

                    text.Append(tabbed_twice).Append("Set " + TableVName + "_row = New PriraVik_Label_PaperLabelPrinter.TableRowData").Append(nl);

                    // One sample row is emitted, with one Add per column in table.Columns order
                    // and each column's header caption as the value.
                    foreach (ColumnItem column in table.Columns)
                    {
                        text.Append(tabbed_twice).Append(TableVName + "_row.Add(\"" + column.Header.Caption + "\")").Append(nl);
                    }

                    text.Append(tabbed_twice).Append(TableVName + ".AddRow " + TableVName + "_row");

                    text.Append(nl).Append(tabbed_twice).Append(" ' add our table to the integration data").Append(nl);
                    text.Append(tabbed_twice).Append("data.AddTableData " + TableVName ?? "").Append(nl);

                    text.Append(tab).Append("' ---------------------------------------").Append(nl);
                }
            }

            // create our label
            text.Append(tab).Append("' ----------------------------------------").Append(nl);
            text.Append(tab).Append("' Create Pick Ticket").Append(nl);
            text.Append(tab).Append("' ----------------------------------------").Append(nl);

            // pickTicket is declared last, so in Release it is set to Nothing after data and the
            // table variables.
            varDefs.Add("pickTicket");

            text.Append(tab).Append("Dim pickTicket As PriraVik_Label_PaperLabelPrinter.pickTicket").Append(nl);
            text.Append(tab).Append("Set pickTicket = New PriraVik_Label_PaperLabelPrinter.pickTicket").Append(nl);
            text.Append(tab).Append("pickTicket.ProfileName = profileName").Append(nl);
            text.Append(tab).Append("Set pickTicket.Data = data").Append(nl);

            text.Append(nl).Append(nl);

            text.Append(tab).Append("' ----------------------------------------").Append(nl);
            text.Append(tab).Append("' Setup printer").Append(nl);
            text.Append(tab).Append("' ----------------------------------------").Append(nl);
            text.Append(tab).Append("pickTicket.Data.PrintInformation.PrinterName = \"SomePrinterName\"").Append(nl);
            // The sample turns printing off and saving on (below), so Create is set up to write
            // the save file rather than print.
            text.Append(tab).Append("pickTicket.Data.PrintInformation.PrintMethod = PrintMethods_DoNotPrint").Append(nl);
            text.Append(nl);

            text.Append(tab).Append("' ----------------------------------------").Append(nl);
            text.Append(tab).Append("' Setup Save Path").Append(nl);
            text.Append(tab).Append("' ----------------------------------------").Append(nl);
            text.Append(tab).Append("pickTicket.Data.Save.Path = \"C:\\temp.xps\"").Append(nl);
            text.Append(tab).Append("pickTicket.Data.Save.IsEnabled = true").Append(nl);
            text.Append(nl);

            text.Append(tab).Append("' ----------------------------------------").Append(nl);
            text.Append(tab).Append("' Load our label profile").Append(nl);
            text.Append(tab).Append("' ----------------------------------------").Append(nl);
            text.Append(tab).Append("pickTicket.LoadProfile(profileName)").Append(nl);
            text.Append(nl);

            text.Append(tab).Append("' ----------------------------------------").Append(nl);
            text.Append(tab).Append("' create label (this will print or save if this is set in the object)").Append(nl);
            text.Append(tab).Append("' ----------------------------------------").Append(nl);
            text.Append(tab).Append("pickTicket.Create").Append(nl);
            text.Append(nl);

            // Release: is reached by falling through after Create and by "Resume Release" from
            // eh:. The Exit SUB that follows keeps normal flow from running into the handler.
            text.Append("Release:").Append(nl);
            foreach (string var in varDefs)
            {
                text.Append(tab).Append("Set ").Append(var).Append(" = NOTHING").Append(nl);
            }
            text.Append(tab).Append("Exit SUB").Append(nl);

            text.Append("eh:").Append(nl);
            text.Append(tab).Append("MsgBox \"Erorr: \" + Err.Description").Append(nl);
            text.Append(tab).Append("Resume Release").Append(nl);
            text.Append("End SUB").Append(nl);

            return text.ToString();
        }

        /// <summary>
        /// Emits the same sample as VB in C# syntax. It has no variable cleanup, fills table rows
        /// with placeholders instead of captions, and builds the save file name at run time.
        /// </summary>
        public static string CSharp(PaperLabel pl)
        {
            StringBuilder text = new StringBuilder();
            List<field> fields = processFieldList(pl);
            string nl = Environment.NewLine;
            string tab = "\t";

            text.Append(tab).Append("// ----------------------------------------").Append(nl);
            text.Append(tab).Append("// This is example code and requires your modification").Append(nl);
            text.Append(tab).Append("// Requires reference to: PriraVik.Label.PaperLabelPrinter").Append(nl);
            text.Append(tab).Append("// Requires USING STATEMENT: using PriraVik.Label.PaperLabelPrinter;").Append(nl);
            text.Append(tab).Append("// Generated at: " + DateTime.Now.ToString()).Append(nl);
            text.Append(tab).Append("// ----------------------------------------").Append(nl).Append(nl);

            // let's start coding
            text.Append("public void BuildSampleLabel()").Append(nl);
            text.Append("{").Append(nl);

            if (pl.Name == null || pl.Name.Trim() == "")
                pl.Name = "*** WARNING PROFILE NOT SAVED SO IT HAS NO NAME ****";

            text.Append(tab).Append("string profileName = \"" + pl.Name + "\";").Append(nl);
            text.Append(tab).Append("IntegrationData data = new IntegrationData();").Append(nl);

            text.Append(tab).Append("// ----------------------------------------").Append(nl);
            text.Append(tab).Append("// populate our data fields for integration").Append(nl);
            text.Append(tab).Append("// ----------------------------------------").Append(nl).Append(nl);

            foreach (field fld in fields)
            {
                foreach (string cmm in fld.Comment.Split('\n'))
                {
                    text.Append(tab).Append("// ").Append(cmm).Append(nl);
                }
                text.Append(tab);
                text.Append(" data.AddIntegrationFields(");
                text.Append(fld.ID);
                // As in VB, a non-empty DataCodeText is emitted verbatim as the second argument;
                // otherwise the "YourData" literal is used.
                if (fld.DataCodeText != null && fld.DataCodeText != "")
                {
                    text.Append("," + fld.DataCodeText);
                }
                else
                {
                    text.Append(", \"YourData\"");
                }
                text.Append(");");
                text.Append(nl);
                text.Append(nl);
            }
            text.Append(tab).Append("// ----------------------------------------").Append(nl);
            text.Append(tab).Append("// populate our labels").Append(nl);
            text.Append(tab).Append("// ----------------------------------------").Append(nl);
            text.Append(tab).Append("data.AddLabelFile(\"C:\\\\SomeLabelFile.PNG\");").Append(nl);
            text.Append(nl);
            text.Append(tab).Append("// ----------------------------------------").Append(nl);
            text.Append(tab).Append("// populate our table data").Append(nl);
            text.Append(tab).Append("//    If this was a real life example you would iterate through a DataTable or some other collection of data.").Append(nl);
            text.Append(tab).Append("// ----------------------------------------").Append(nl);
            text.Append(nl);

            // find our table.. should be only one
            foreach (object obj in pl.LabelItems)
            {
                if (obj is Table)
                {
                    Table table = (Table)obj;
                    // Each table is wrapped in its own brace block. That lets the fixed names
                    // tableData and row be declared again for every Table without clashing inside
                    // the generated method.
                    text.Append(tab).Append("{").Append(nl);
                    string tabbed_twice = tab + tab;
                    text.Append(tabbed_twice).Append("PriraVik.Label.PaperLabelPrinter.TableData tableData = new PriraVik.Label.PaperLabelPrinter.TableData();").Append(nl);
                    text.Append(tabbed_twice).Append("tableData.IntegrationID = " + table.TableIntegrationID.ToString() + "; ").Append(nl);
                    text.Append(tabbed_twice).Append("TableRowData row = new TableRowData();").Append(nl);

                    foreach (ColumnItem column in table.Columns)
                    {
                        string comment = "// column: " + column.Header.Caption + tab + "Type=" + column.ContentType;

                        // Each column contributes a "RowData" placeholder, followed by a trailing
                        // comment with that column's caption and ContentType, so the values line
                        // up with table.Columns order.
                        text.Append(tabbed_twice).Append("row.Add(\"RowData\");").Append(comment).Append(nl);
                    }
                    text.Append(tabbed_twice).Append("tableData.AddRow(row);");
                    text.Append(nl).Append(tabbed_twice).Append(" // add our table to the integration data").Append(nl);
                    text.Append(tabbed_twice).Append("data.AddTableData(tableData);").Append(nl);
                    text.Append(tab).Append("}").Append(nl);
                }
            }
            // create our label
            text.Append(tab).Append("// ----------------------------------------").Append(nl);
            text.Append(tab).Append("// Create Pick Ticket").Append(nl);
            text.Append(tab).Append("// ----------------------------------------").Append(nl);
            text.Append(tab).Append("Pickticket printTicket = new Pickticket();").Append(nl);
            text.Append(tab).Append("printTicket.ProfileName = profileName;").Append(nl);
            text.Append(tab).Append("printTicket.Data = data;").Append(nl);
            text.Append(nl).Append(nl);

            text.Append(tab).Append("// ----------------------------------------").Append(nl);
            text.Append(tab).Append("// Setup printer").Append(nl);
            text.Append(tab).Append("// ----------------------------------------").Append(nl);
            text.Append(tab).Append("printTicket.Data.PrintInformation.PrinterName = \"SomePrinterName\";").Append(nl);
            text.Append(tab).Append("printTicket.Data.PrintInformation.PrintMethod = PrintData.PrintMethods.DoNotPrint;").Append(nl);
            text.Append(nl);

            text.Append(tab).Append("// ----------------------------------------").Append(nl);
            text.Append(tab).Append("// Setup Save Path").Append(nl);
            text.Append(tab).Append("// ----------------------------------------").Append(nl);
            // The generated code builds the path when it runs: the profile name with spaces
            // removed, "_", and the time in "Hmmss" form. Profile "Pick A" at 9:05:07 gives
            // C:\PickA_90507.xps.
            text.Append(tab).Append("printTicket.Data.Save.Path = \"C:\\\\\" + printTicket.ProfileName.Replace(\" \", \"\") + \"_\" + DateTime.Now.ToString(\"Hmmss\") + \".xps\";").Append(nl);
            text.Append(tab).Append("printTicket.Data.Save.IsEnabled = true;").Append(nl);
            text.Append(nl);

            text.Append(tab).Append("// ----------------------------------------").Append(nl);
            text.Append(tab).Append("// Load our label profile").Append(nl);
            text.Append(tab).Append("// ----------------------------------------").Append(nl);
            text.Append(tab).Append("printTicket.LoadProfile(profileName);").Append(nl);
            text.Append(nl);

            text.Append(tab).Append("// ----------------------------------------").Append(nl);
            text.Append(tab).Append("// create label (this will print or save if this is set in the object)").Append(nl);
            text.Append(tab).Append("// ----------------------------------------").Append(nl);
            text.Append(tab).Append("printTicket.Create();").Append(nl);
            text.Append(nl);

            text.Append("}").Append(nl);

            return text.ToString();
        }

        #region helpers
        /// <summary>
        /// Collects fields from the top-level label items in order. Stacked items are expanded by
        /// GetFieldData. Because of AddField, the result holds at most one entry per ID and none
        /// for ID -1.
        /// </summary>
        private static List<field> processFieldList(PaperLabel pl)
        {
            List<field> fields = new List<field>();

            foreach (object obj in pl.LabelItems)
            {
                GetFieldData(obj, ref fields);
            }

            return fields;
        }

        private static void GetFieldData(object o, ref List<field> f)
        {
            // CheckItem derives from TextItem, so it is excluded here and caught by its own branch
            // below. Without the exclusion, a check box would be tagged "(Text Item)".
            if (o is TextItem && !(o is CheckItem))
            {
                TextItem ti = (TextItem)o;
                AddField(ti.IntegrationFieldId, ti.NickName + "(Text Item)", ti.DataCodeText, ref f);
            }
            else if (o is Barcode)
            {
                Barcode bc = (Barcode)o;
                AddField(bc.IntegrationFieldID, bc.NickName + "(Barcode Item)", bc.DataCodeText, ref f);
            }
            else if (o is CheckItem)
            {
                CheckItem ci = (CheckItem)o;
                AddField(ci.IntegrationFieldId, ci.NickName + "(Checkbox Item)", ci.DataCodeText, ref f);
            }
            else if (o is ImageItem)
            {
                ImageItem ii = (ImageItem)o;
                AddField(ii.IntegrationID, ii.NickName + "(Image Item)", ii.DataCodeText, ref f);
            }
            else if (o is RichTextItem)
            {
                RichTextItem ri = (RichTextItem)o;
                // A rich text item can carry several integration IDs. Each ID gets its own entry
                // with the same comment and DataCodeText.
                foreach (int id in ri.IntegrationFieldIDs())
                {
                    AddField(id, ri.NickName + "(RichText Item)", ri.DataCodeText, ref f);
                }
            }
            else if (o is Stacked)
            {
                Stacked s = (Stacked)o;
                // Each stacked child is first resolved into a temporary list, which lets nested
                // Stacked items recurse. The results are then merged into f through AddField, so
                // IDs repeated inside the stack or elsewhere in the label still combine.
                foreach (StackedItem i in s.Items)
                {
                    List<field> fields = new List<field>();
                    GetFieldData(i.Item, ref fields);
                    foreach (field f1 in fields)
                    {
                        AddField(f1.ID, f1.Comment, f1.DataCodeText, ref f);
                    }
                }
            }
        }

        /// <summary>
        /// Adds Field. If we already have one that matches combine comments
        /// </summary>
        private static void AddField(int id,string comment, string datacodetext, ref List<field> fields )
        {
            // An ID of -1 marks an item with no integration field; no entry is made for it.
            if( id == -1)
                return;

            // On a repeated ID, every existing entry with that ID is removed and replaced by one
            // entry. Its comment joins the old comments and the new one with '\n': "A(Text Item)"
            // plus "B(Barcode Item)" gives "A(Text Item)\nB(Barcode Item)". The new datacodetext
            // replaces the old one, and the merged entry moves to the end of the list.
            if(fields.Count(k => k.ID == id) > 0)
            {
                List<field> f = fields.Where(k => k.ID == id).ToList();
                string commm="";
                foreach (field fld in f)
                {
                    commm = commm + fld.Comment + "\n";
                }
                commm += comment;

                fields.RemoveAll(k => k.ID == id);
                fields.Add(new field(id, commm, datacodetext));
            }
            else
            {
                fields.Add(new field(id, comment, datacodetext));
            }
        }
        #endregion
    }

    #region internal class
    /// <summary>
    /// One integration field for code generation: its ID, a comment that may hold several
    /// '\n'-separated lines, and the value expression text.
    /// </summary>
    class field
    {
        public int ID { get; set; }
        public string Comment { get; set; }
        public string DataCodeText { get; set; }

        public field(int id, string comment, string datacodetext)
        {
            ID = id;
            Comment = comment;
            DataCodeText = datacodetext;
        }
    }
    #endregion
}
