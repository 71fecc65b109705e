using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using Xunit;
using DataColumn = PriraVik.DataHelper.Translation.DataColumn;

namespace PriraVik.Tests.DataHelper
{
    /// <summary>
    /// The translation engine: a mapping applied to a row's value, as the imports and exports
    /// call it.
    /// </summary>
    public class TranslationTests
    {
        static DataRow Row(string name, string city)
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("City");
            return table.Rows.Add(name, city);
        }

        static TranslationItem Item(Manipulations type, object settings)
        {
            var item = new TranslationItem { ManipulationType = type };
            item.SetObject(settings);
            return item;
        }

        static TranslationMapping Direct(string column, params TranslationItem[] items)
        {
            var mapping = new TranslationMapping();
            mapping.MappedColumn.SourceColumnName = column;
            mapping.MappedColumn.Manipulations.TranslationItems.AddRange(items);
            return mapping;
        }

        [Fact]
        public void CSharpScriptTranslationIsCompiledAndAppliedToTheValue()
        {
            var script = new CustomTranslation { Name = "Shout", ManipulateMethod = "return s.ToUpper() + \"!\";" };
            var mapping = Direct("Name", Item(Manipulations.CSharpCode, new CustomScriptMapping { Name = "Shout", UniqueID = script.UniqueID }));

            Assert.Equal("ANN!", mapping.GetValue(Row(" ann ", "Oslo"), new List<CustomTranslation> { script }, null));
            Assert.Equal("ann", mapping.GetValue(Row("ann", "Oslo"), new List<CustomTranslation>(), null));
        }

        [Fact]
        public void ScriptThatDoesNotCompileIsReported()
        {
            var script = new CustomTranslation { Name = "Broken", ManipulateMethod = "return s.NoSuchMember;" };

            Exception e = Assert.Throws<Exception>(() => script.LoadCompileModificationScript(new Type[0]));
            Assert.StartsWith("Error loading custom modification script", e.Message);
            Assert.False(script.ModificationScriptEnabled);
        }

        [Fact]
        public void ItemsRunInOrderOnTheTrimmedValue()
        {
            var mapping = Direct("Name",
                Item(Manipulations.KeepText, new KeepText { KeepType = KeepTextType.KeepFirst, Length = 3 }),
                Item(Manipulations.AdjustCase, new CaseAdjustment { CaseType = CaseTypes.UCase }),
                Item(Manipulations.AddText, new AddText { InsertType = InsertTextType.AppendToAchiveLengthFront, Text = "0", Length = 5 }));

            Assert.Equal("00ANN", mapping.GetValue(Row("  annabel ", "Oslo"), null, null));
        }

        [Fact]
        public void StoredSettingsLoadAndSettingsOfAnotherTypeAreRefused()
        {
            var mapping = Direct("City",
                Item(Manipulations.CleanText, new CleanString { CleaningType = CleanType.RemoveText, TextToRemove = new List<string> { "(01) " } }),
                Item(Manipulations.TextConversion, new List<ConversionItem> { new ConversionItem("23", "Oslo") }));
            var altered = Item(Manipulations.TextConversion, new System.Collections.ArrayList { "23" });

            Assert.Equal("Oslo", mapping.GetValue(Row("x", "(01) 23"), null, null));
            Assert.Throws<SerializationException>(() => altered.GetObject());
        }

        [Fact]
        public void SavedTranslationIsLookedUpByItsGuid()
        {
            var saved = new SavedTranslation { TranslationGUID = "g1" };
            saved.TranslationItems.Add(Item(Manipulations.CleanText, new CleanString { CleaningType = CleanType.NumericOnly }));
            var mapping = Direct("City", Item(Manipulations.SavedTranslation, new SavedTranslationSetting { TranslationGUID = "g1" }));

            Assert.Equal("0123", mapping.GetValue(Row("x", "(01) 23"), null, new List<SavedTranslation> { saved }));
        }

        [Fact]
        public void ConcatenationJoinsTextAndColumnsThenAppliesItsOwnTranslation()
        {
            var mapping = new TranslationMapping();
            mapping.ConcatenatedColumns.Add(new ConcatenationItem { ItemType = ConcatendatedItemType.DataColumn, ColumnValue = new DataColumn { SourceColumnName = "->Name" } });
            mapping.ConcatenatedColumns.Add(new ConcatenationItem { TextValue = "" });
            mapping.ConcatenatedColumns.Add(new ConcatenationItem { ItemType = ConcatendatedItemType.DataColumn, ColumnValue = new DataColumn { SourceColumnName = "City" } });
            mapping.ConcatenatedColumns.Translation = new ManipulateData();
            mapping.ConcatenatedColumns.Translation.TranslationItems.Add(Item(Manipulations.AdjustCase, new CaseAdjustment { CaseType = CaseTypes.LCase }));

            Assert.Equal(TranslationMappingType.Concatenation, mapping.ColumnType);
            Assert.Equal("ann oslo", mapping.GetValue(Row("Ann", "OSLO"), null, null));
        }

        [Fact]
        public void LogicReturnsTheFirstTrueStatementOrTheFailureMapping()
        {
            var mapping = new TranslationMapping();
            var statement = new LogicCombinedStatement();
            statement.Items.Add(new LogicItem { Column = new DataColumn { SourceColumnName = "City" }, ComparisonOperator = LogicComparisons.Equal, ComparisonValue = "OSLO" });
            statement.TrueReturnDataColumn.Source.DefaultValue = "Norway";
            mapping.LogicItem.Statements.Add(statement);
            var failure = new ImportMapping();
            failure.Source.DefaultValue = "Elsewhere";
            mapping.LogicItem.FailureReturnDataColumn = failure;

            Assert.Equal("Norway", mapping.GetValue(Row("a", " oslo"), null, null));
            Assert.Equal("Elsewhere", mapping.GetValue(Row("a", "Rome"), null, null));
        }

        [Fact]
        public void AutoIncrementStartsAtItsIndexThenCountsUp()
        {
            var mapping = new TranslationMapping();
            mapping.AutoIncrementItem = new AutoIncrementItem { Enabled = true, UniqueID = Guid.NewGuid().ToString("N"), StartingIndex = 7, AppendedText = "-X", TextAppendingType = TextAppendingType.Ending };

            Assert.Equal("000007-X", mapping.GetValue(Row("a", "b"), null, null));
            Assert.Equal("000008-X", mapping.GetValue(Row("a", "b"), null, null));
        }
    }
}
