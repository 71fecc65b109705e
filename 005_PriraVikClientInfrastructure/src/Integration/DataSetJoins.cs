/*
 * Joins two DataTables on matching key columns and returns a new flat table named "Join", either
 * as an inner join or as a left outer join that keeps every row of the first table. Each join
 * copies both tables into a temporary DataSet and links the copies with a DataRelation on the key
 * columns. It then builds a result schema of the first table's columns followed by the second's,
 * and loads one row per parent-child match. The single-column and column-name overloads only wrap
 * their keys into arrays and call the array versions.
 */
using System;
using System.Data;

namespace PriraVik.Client.Infrastructure.Integration {
    public static class DataSetJoins {
        /// <summary>
        /// The key arrays are paired by position, so FJC[i] matches SJC[i]; they need the same
        /// length and compatible data types for the relation to be built. Only each column's
        /// ColumnName is read, so the columns can come from any table with the same names.
        /// </summary>
        public static DataTable JoinInner(DataTable First, DataTable Second, DataColumn[] FJC, DataColumn[] SJC) {
            //Create Empty Table
            DataTable table = new DataTable("Join");

            //Join Using a relation between the First Dataset Join Columns and the Second Data Set Join Columns
            using (DataSet ds = new DataSet()) {
                // Copies are added instead of the inputs because a table can belong to only one
                // DataSet; this leaves First and Second unchanged and outside the temporary set.
                ds.Tables.AddRange(new DataTable[] { First.Copy(), Second.Copy() });

                DataColumn[] parentcolumns = new DataColumn[FJC.Length];
                for (int i = 0; i < parentcolumns.Length; i++) {
                    // Key columns are looked up by name in the copies, since the relation must use
                    // columns of tables inside this DataSet.
                    parentcolumns[i] = ds.Tables[0].Columns[FJC[i].ColumnName];
                }

                DataColumn[] childcolumns = new DataColumn[SJC.Length];
                for (int i = 0; i < childcolumns.Length; i++) {
                    childcolumns[i] = ds.Tables[1].Columns[SJC[i].ColumnName];
                }

                // Passing false creates no constraints, so the parent keys need not be unique; a
                // key repeated in First joins each of those rows to the same matches in Second.
                DataRelation r = new DataRelation(string.Empty, parentcolumns, childcolumns, false);
                ds.Relations.Add(r);

                for (int i = 0; i < First.Columns.Count; i++) {
                    table.Columns.Add(First.Columns[i].ColumnName, First.Columns[i].DataType);
                }

                for (int i = 0; i < Second.Columns.Count; i++) {
                    // A clashing name gets "_Second" appended: if both tables have Id and Name,
                    // the result columns are Id, Name, Id_Second, Name_Second, in that order.
                    if (!table.Columns.Contains(Second.Columns[i].ColumnName))
                        table.Columns.Add(Second.Columns[i].ColumnName, Second.Columns[i].DataType);
                    else
                        table.Columns.Add(Second.Columns[i].ColumnName + "_Second", Second.Columns[i].DataType);
                }
                // BeginLoadData suspends notifications, index upkeep and constraints until
                // EndLoadData.
                table.BeginLoadData();

                foreach (DataRow firstrow in ds.Tables[0].Rows) {
                    DataRow[] childrows = firstrow.GetChildRows(r);
                    if (childrows != null && childrows.Length > 0) {
                        object[] parentarray = firstrow.ItemArray;
                        foreach (DataRow childrow in childrows) {
                            object[] childarray = childrow.ItemArray;
                            // The combined array follows the schema order, first-table values and
                            // then second-table values: with 2 and 3 columns, positions 0-1 come
                            // from the parent and 2-4 from the child.
                            object[] newarray = new object[parentarray.Length + childarray.Length];
                            Array.Copy(parentarray, 0, newarray, 0, parentarray.Length);
                            Array.Copy(childarray, 0, newarray, parentarray.Length, childarray.Length);
                            // With no primary key on the result, LoadDataRow adds a new row, and
                            // true accepts it so its state is Unchanged.
                            table.LoadDataRow(newarray, true);
                        }
                    }
                }

                table.EndLoadData();
            }
            return table;
        }

        public static DataTable JoinInner(DataTable First, DataTable Second, DataColumn FJC, DataColumn SJC) {
            return JoinInner(First, Second, new DataColumn[] { FJC }, new DataColumn[] { SJC });
        }

        /// <summary>
        /// Both names are resolved against their own tables, so each must exist there.
        /// </summary>
        public static DataTable JoinInner(DataTable First, DataTable Second, string FJC, string SJC) {
            return JoinInner(First, Second, new DataColumn[] { First.Columns[FJC] }, new DataColumn[] { Second.Columns[SJC] });
        }

        /// <summary>
        /// Follows the same steps as JoinInner, except that a first-table row with no match still
        /// yields one output row.
        /// </summary>
        public static DataTable JoinOuter(DataTable First, DataTable Second, DataColumn[] FJC, DataColumn[] SJC) {
            //Create Empty Table
            DataTable table = new DataTable("Join");

            //Join Using a relation between the First Dataset Join Columns and the Second Data Set Join Columns
            using (DataSet ds = new DataSet()) {
                ds.Tables.AddRange(new DataTable[] { First.Copy(), Second.Copy() });

                DataColumn[] parentcolumns = new DataColumn[FJC.Length];
                for (int i = 0; i < parentcolumns.Length; i++) {
                    parentcolumns[i] = ds.Tables[0].Columns[FJC[i].ColumnName];
                }

                DataColumn[] childcolumns = new DataColumn[SJC.Length];
                for (int i = 0; i < childcolumns.Length; i++) {
                    childcolumns[i] = ds.Tables[1].Columns[SJC[i].ColumnName];
                }

                DataRelation r = new DataRelation(string.Empty, parentcolumns, childcolumns, false);
                ds.Relations.Add(r);

                for (int i = 0; i < First.Columns.Count; i++) {
                    table.Columns.Add(First.Columns[i].ColumnName, First.Columns[i].DataType);
                }

                for (int i = 0; i < Second.Columns.Count; i++) {
                    if (!table.Columns.Contains(Second.Columns[i].ColumnName))
                        table.Columns.Add(Second.Columns[i].ColumnName, Second.Columns[i].DataType);
                    else
                        table.Columns.Add(Second.Columns[i].ColumnName + "_Second", Second.Columns[i].DataType);
                }
                table.BeginLoadData();

                foreach (DataRow firstrow in ds.Tables[0].Rows) {
                    DataRow[] childrows = firstrow.GetChildRows(r);
                    if (childrows != null && childrows.Length > 0) {
                        object[] parentarray = firstrow.ItemArray;
                        foreach (DataRow childrow in childrows) {
                            object[] childarray = childrow.ItemArray;
                            object[] newarray = new object[parentarray.Length + childarray.Length];
                            Array.Copy(parentarray, 0, newarray, 0, parentarray.Length);
                            Array.Copy(childarray, 0, newarray, parentarray.Length, childarray.Length);
                            table.LoadDataRow(newarray, true);
                        }
                    }
                    else {
                        // Only the first table's values are supplied, so LoadDataRow leaves the
                        // second table's columns at their defaults, which is DBNull unless a
                        // default is set.
                        object[] parentarray = firstrow.ItemArray;
                        object[] newarray = new object[parentarray.Length];
                        Array.Copy(parentarray, 0, newarray, 0, parentarray.Length);
                        table.LoadDataRow(newarray, true);
                    }
                }

                table.EndLoadData();
            }
            return table;
        }

        public static DataTable JoinOuter(DataTable First, DataTable Second, DataColumn FJC, DataColumn SJC) {
            return JoinOuter(First, Second, new DataColumn[] { FJC }, new DataColumn[] { SJC });
        }

        public static DataTable JoinOuter(DataTable First, DataTable Second, string FJC, string SJC) {
            return JoinOuter(First, Second, new DataColumn[] { First.Columns[FJC] }, new DataColumn[] { Second.Columns[SJC] });
        }
    }
}
