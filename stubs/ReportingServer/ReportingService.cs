// Stand-in for the back-end server ReportingService, which can't be had here: it answers ReportsShared's calls
// from the SQLite database that the app setting ReportingDatabase names (schema: reporting.sql).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Entities.Merge;
using Microsoft.Data.Sqlite;
using ReportEntities.Reports;
using ReportEntities.ReportViews;

namespace ReportingServer
{
    public class ReportingService
    {
        public List<ReportDatasetCode> GetDatasetCodes()
        {
            return Query<ReportDatasetCode>("SELECT * FROM ReportDatasetCode");
        }

        public ReportDatasetCode GetDataSetCodeFromTemplate(Guid templateUID)
        {
            return Query<ReportDatasetCode>("SELECT d.* FROM ReportDatasetCode d JOIN MergeTemplateView t ON t.DatasetCode = d.Code WHERE t.UID = @UID",
                new ParameterItem("UID", templateUID)).FirstOrDefault();
        }

        public List<ReportCategory> ReturnReportCategories()
        {
            return Query<ReportCategory>("SELECT * FROM ReportCategory");
        }

        public List<ReportDisplayField> GetDisplayFields(string datasetCode, bool distinct, bool displayInSearch)
        {
            return Query<ReportDisplayField>("SELECT " + (distinct ? "DISTINCT " : "") + "FieldName FROM ReportDisplayField WHERE DatasetCode = @Code"
                + (displayInSearch ? " AND DisplayInSearch = 1" : ""), new ParameterItem("Code", datasetCode));
        }

        public List<ReportLayout> ReturnLayouts()
        {
            return Query<ReportLayout>("SELECT * FROM ReportLayout");
        }

        public List<object> GetReportResults(string viewName, string query, List<ParameterItem> parameters, string alternativeName)
        {
            return Query(typeof(CustomerReportView).Assembly.GetType("ReportEntities.ReportViews." + viewName, true), query, parameters.ToArray());
        }

        public List<AuxiliaryPrimaryContactReportView> GetExtendedLetterInformation(string query)
        {
            return Query<AuxiliaryPrimaryContactReportView>(query);
        }

        public MergeTemplateView GetMergeTemplateView(Guid templateUID)
        {
            return Query<MergeTemplateView>("SELECT * FROM MergeTemplateView WHERE UID = @UID", new ParameterItem("UID", templateUID)).FirstOrDefault();
        }

        public byte[] GetWordDocFromTemplate(Guid templateUID)
        {
            return Query<byte[]>("SELECT WordDoc FROM MergeTemplateView WHERE UID = @UID", new ParameterItem("UID", templateUID)).FirstOrDefault();
        }

        internal static List<T> Query<T>(string sql, params ParameterItem[] parameters)
        {
            return Query(typeof(T), sql, parameters).Cast<T>().ToList();
        }

        // Maps each row's columns onto the type's properties of the same names; a byte[] is the first column.
        private static List<object> Query(Type type, string sql, ParameterItem[] parameters)
        {
            var rows = new List<object>();
            using (var connection = new SqliteConnection(ConfigurationManager.AppSettings["ReportingDatabase"]))
            {
                connection.Open();
                var command = new SqliteCommand(sql, connection);
                foreach (ParameterItem p in parameters)
                    command.Parameters.AddWithValue("@" + p.Name, p.Value is Guid ? p.Value.ToString() : p.Value ?? DBNull.Value);
                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    object row = type == typeof(byte[]) ? reader.GetValue(0) : Activator.CreateInstance(type);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        var property = type.GetProperty(reader.GetName(i));
                        if (property == null || reader.IsDBNull(i)) continue;
                        object value = reader.GetValue(i);
                        property.SetValue(row, property.PropertyType == typeof(Guid) ? Guid.Parse((string)value) : Convert.ChangeType(value, property.PropertyType));
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }
    }
}
