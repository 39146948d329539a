/*
 * Builds mail-merged RTF for one record from a stored template. GetRtfFromRecord stores the user,
 * dataset code and record UID in shared fields and fetches the template view. It then builds SQL
 * that selects that record by the dataset's key field and loads it as the merge data source.
 * GetBlindMergeRtf loads the template as either a Word document or RTF and merges it into a second
 * document. Each public call overwrites the shared fields, so the steps must run in this order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DevExpress.XtraRichEdit;
using ReportEntities.Reports;
using Entities;
using Common;
using ReportEntities;
using Entities.Merge;
using System.Windows.Forms;


namespace ReportsShared
{
    public class MergeHelper
    {
        /// <summary>
        /// Declared dynamic, so calls such as GetMergeTemplateView are bound at run time rather
        /// than checked at compile time.
        /// </summary>
        private dynamic _reportingService;
        private object _thinDataService;
        /// <summary>
        /// Cleared on every GetRtfFromRecord call, so it holds exactly one record UID per merge.
        /// </summary>
        private List<Guid> _uidList;
        private MergeTemplateView _mergeTemplateView = null;
        private ReportDatasetCode _datasetCode = null;
        private object _datasource;
        private Guid _userUID;
        public MergeHelper()
        {
            _reportingService = ChannelFactory.CreateServiceInstance("ReportingService");
            _thinDataService = ChannelFactory.CreateServiceInstance("ThinDataService");
            _uidList = new List<Guid>();
        }

        /// <summary>
        /// The fields must be set before GenerateDataSource runs, because CreateLetterSource and
        /// GenerateSQL read _datasetCode and _userUID, and GetBlindMergeRtf reads
        /// _mergeTemplateView.
        /// </summary>
        public string GetRtfFromRecord(Guid templateUID, Guid recordUID, string datasetCode, Guid userUID)
        {
            _userUID = userUID;
            _datasetCode = Methods.GetDatasetCode(datasetCode);
            _uidList.Clear();
            _uidList.Add(recordUID);
           
            _mergeTemplateView = _reportingService.GetMergeTemplateView(templateUID);

            GenerateDataSource();

            return GetBlindMergeRtf();

        }
       
        private void GenerateDataSource()
        {
            _datasource = CreateLetterSource(_datasetCode.Code, _uidList);
        }

        /// <summary>
        /// The merged output goes into secondControl, and its RTF is returned; richEditControl only
        /// holds the template and the data source.
        /// </summary>
        private string GetBlindMergeRtf()
        {
            RichEditDocumentServer richEditControl = new RichEditDocumentServer();
            RichEditDocumentServer secondControl = new RichEditDocumentServer();
            richEditControl.Options.MailMerge.DataSource = _datasource;
            richEditControl.Options.MailMerge.ViewMergedData = true;
            if (_mergeTemplateView.IsWordDoc)
            {
                var fileName = _reportingService.GetWordDocFromTemplate(_mergeTemplateView.UID);
                // The returned bytes go to a temp .docx because LoadDocument is given a path here;
                // the file is deleted only after loading succeeds.
                var filePath = ExportLetterToWordDocument(fileName);
                richEditControl.LoadDocument(filePath, DocumentFormat.OpenXml);
                System.IO.File.Delete(filePath);
            }
            else
                richEditControl.Document.RtfText = _mergeTemplateView.RTF;

            richEditControl.Document.MailMerge(secondControl.Document);

            return secondControl.Document.RtfText;
        }

        private object CreateLetterSource(string datasetCode, List<Guid> objectUIDList)
        {
            // One record gives "WHERE Key in ('guid')"; GenerateSQL then appends " AND (Code.Key
            // is not null)" after it.
            string sqlString = BuildSQLToPopulateLetters(datasetCode, BuildGuidStringForLetters(objectUIDList));
            sqlString = GenerateSQL(_datasetCode, sqlString);

            return Methods.ReturnDataSource(_datasetCode, sqlString, new List<ParameterItem>(), true, true, _userUID);
        }

        public string BuildSQLToPopulateLetters(string dataset, string guidList)
        {
            StringBuilder sqlClause = new StringBuilder();
            sqlClause.Append(String.Format("WHERE {0} in {1}", _datasetCode.Keyfield, guidList));

            return sqlClause.ToString();
        }

        /// <summary>
        /// Two GUIDs a and b give "('a', 'b')". An empty list gives an empty string.
        /// </summary>
        public string BuildGuidStringForLetters(List<Guid> guidList)
        {
            StringBuilder GUIDListString = new StringBuilder();
            if (guidList.Count > 0)
            {
                GUIDListString.Append("(");
                foreach (Guid guid in guidList)
                {
                    // Right after "(" the length is 1, so a comma goes in only before the second
                    // and later GUIDs.
                    if (GUIDListString.Length > 1)
                        GUIDListString.Append(", ");

                    GUIDListString.Append(String.Format("'{0}'", guid));
                }
                GUIDListString.Append(")");
            }

            return GUIDListString.ToString();

        }

        public string ExportLetterToWordDocument(byte[] data)
        {
            var executingPath = Path.GetDirectoryName(Application.ExecutablePath) + @"\temp\" ;
            if (!Directory.Exists(executingPath))
                Directory.CreateDirectory(executingPath);

            // A new GUID as the file name keeps calls from overwriting each other's temp files.
            var path = executingPath + Guid.NewGuid() + ".docx";
            System.IO.File.WriteAllBytes(path, data);

            return path;
        }

        public static string GenerateSQL(ReportDatasetCode resultCode, string whereClause)
        {
            // The dataset code AGCRR gets no not-null filter. For other codes, " AND" is used when
            // the clause already contains the case-sensitive text "WHERE". For example, Name
            // People, Code P, key K and an empty clause give "SELECT DISTINCT P.* FROM People P
            // WHERE (P.K is not null)".
            string whereString = resultCode.Code == "AGCRR" ? string.Empty :
              String.Format("{0} ({2}.{1} is not null)",
                whereClause.Contains("WHERE") ? " AND" : "WHERE",
                resultCode.Keyfield, resultCode.Code);

            string sqlString = String.Format("SELECT DISTINCT {1}.* FROM {0} {1} {2}{3}",
                    resultCode.Name, resultCode.Code, whereClause, whereString);

            return sqlString;
        }
    }

   
}
