/*
 * Static helpers around two remote service handles that look up report metadata, fetch report
 * result rows and fill those rows with letter data. ReturnDataSource is the main path: it asks the
 * reporting service for rows, then may copy contact details onto ILetterExtended rows and may pass
 * each row to SetUpLetters with agency and user data. Both service handles are created once in the
 * static constructor and shared by every method. GetExtraFilterQueryString builds an SQL fragment
 * from carrier and producer filters, and uses AddParameter to register each GUID as a named
 * parameter rather than writing it into the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ReportEntities;
using Entities;
using ReportEntities.Reports;
using ReportEntities.ReportViews;

namespace ReportsShared
{
    public static class Methods
    {
        /// <summary>
        /// Both handles are dynamic, so method names, arguments and return types are bound at run
        /// time; a mismatch shows up only when that call runs, not at compile time.
        /// </summary>
        private static dynamic _reportingService;
        private static dynamic _thinDataService;
        #region Constructors

        /// <summary>
        /// Runs once, before the first use of any member; if either CreateServiceInstance call
        /// throws, the type fails to initialize and every later use of Methods throws
        /// TypeInitializationException.
        /// </summary>
        static Methods()
        {
            _reportingService = Common.ChannelFactory.CreateServiceInstance("ReportingService");
            _thinDataService = Common.ChannelFactory.CreateServiceInstance("ThinDataService");

        }
        #endregion

        #region Public Methods

        public static ReportDatasetCode GetDatasetCode(string code)
        {
            // The full code list is fetched on every call and filtered locally with a
            // case-sensitive match; the result is null when no code matches.
            List<ReportDatasetCode> possibleDatasets = _reportingService.GetDatasetCodes();
            var result = possibleDatasets.Where(d => d.Code == code).FirstOrDefault();
            return result;
        }
        public static ReportDatasetCode GetDatasetCodeFromTemplate(Guid templateUID)
        {
            return _reportingService.GetDataSetCodeFromTemplate(templateUID);
        }
        public static List<ReportDisplayField> GetReportDisplayFieldsFromCategory(Guid categoryUID)
        {
            List<ReportCategory> categoryList = _reportingService.ReturnReportCategories();
            // Returns an empty list, not null, when the category is absent or has no ResultCode;
            // otherwise it asks for fields with both distinct and displayInSearch false.
            ReportCategory category = categoryList.FirstOrDefault(c => c.UID == categoryUID);
            if (category != null && !string.IsNullOrEmpty(category.ResultCode)) return GetDisplayFields(category.ResultCode, false, false);
            return new List<ReportDisplayField>();
        }
        public static List<ReportDisplayField> GetDisplayFields(string datasetCode, bool distinct, bool displayInSearch)
        {
            return _reportingService.GetDisplayFields(datasetCode, distinct, displayInSearch);
        }
        public static ReportLayout GetReportLayout(Guid layoutUID)
        {
            List<ReportLayout> layoutList = _reportingService.ReturnLayouts();
            // Null when no layout has this UID.
            return layoutList.Where(l => l.UID == layoutUID).FirstOrDefault();
        }
        /// <summary>
        /// resultCode must be non-null because its Name and AlternativeName are read; the extended
        /// contact data, when requested, is applied to the rows before SetUpLetters runs on them.
        /// </summary>
        public static dynamic ReturnDataSource(ReportDatasetCode resultCode, string query, List<ParameterItem> listParameters, bool letters, bool includeExtended = false,Guid? userUID = null)
        {
            dynamic possibleList = _reportingService.GetReportResults(resultCode.Name, query, listParameters, resultCode.AlternativeName);
            if (includeExtended) AppendExtendedLetterInformation(possibleList);
            if (letters) SetUpLetters(possibleList, userUID);
            return possibleList;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns an empty string when extraFilters is null or the dataset code is not one of the
        /// four listed; otherwise the fragment starts with " AND " so it can follow an existing
        /// condition, and its table prefix is the dataset code itself.
        /// </summary>
        private static string GetExtraFilterQueryString(ReportDatasetCode resultCode, List<ReportExtraFilter> extraFilters, List<ParameterItem> listParameters)
        {
            if(extraFilters == null) return string.Empty;
            if (resultCode.Code != "PLPRR" && resultCode.Code != "CMCRR" && resultCode.Code != "CMPRR" && resultCode.Code != "CPJRR") return string.Empty;

            List<Guid> carrierGuids = new List<Guid>();
            List<Guid> producerGuids = new List<Guid>();
            StringBuilder builder = new StringBuilder();

            foreach (ReportExtraFilter extraFilter in extraFilters)
            {
                // Fields are matched by a case-insensitive substring, so a field name holding both
                // words feeds both lists, and a GUID repeated across filters is kept once.
                if (extraFilter.Field.ToLower().Contains("carrier"))
                {
                    foreach (Guid guid in extraFilter.UidList)
                    {
                        if (!carrierGuids.Contains(guid))
                        {
                            carrierGuids.Add(guid);
                        }
                    }
                }
                if (extraFilter.Field.ToLower().Contains("producer"))
                {
                    foreach (Guid guid in extraFilter.UidList)
                    {
                        if (!producerGuids.Contains(guid))
                        {
                            producerGuids.Add(guid);
                        }
                    }
                }
            }

            // Only CMCRR gets a carrier clause and only the other three codes get a producer
            // clause. Example: CMCRR with two carrier GUIDs and three existing parameters yields "
            // AND CMCRR.CarrierUID IN (@Par6,@Par8)", since each AddParameter call adds one item
            // and numbers it from the count twice.
            if (resultCode.Code == "CMCRR" && carrierGuids.Any())
            {
                builder.AppendFormat(" AND {0}.CarrierUID IN ", resultCode.Code);
                builder.Append("(");
                for (int i = 0; i < carrierGuids.Count; i++)
                {
                    builder.Append(AddParameter(listParameters, listParameters.Count, carrierGuids[i]));
                    if (i != carrierGuids.Count - 1) builder.Append(",");
                }
                builder.Append(")");
            }
            if (resultCode.Code != "CMCRR" && producerGuids.Any())
            {
                AppendSqlConjunction(builder, false);
                builder.AppendFormat(" AND {0}.ProducerUID IN ", resultCode.Code);
                builder.Append("(");
                for (int i = 0; i < producerGuids.Count; i++)
                {
                    builder.Append(AddParameter(listParameters, listParameters.Count, producerGuids[i]));
                    if (i != producerGuids.Count - 1) builder.Append(",");
                }
                builder.Append(")");
            }
            return builder.ToString();
        }

        public static string AddParameter(List<ParameterItem> listParameters, int parameterStartNumber, object value)
        {
            string parameter = string.Format("Par{0}", listParameters.Count + parameterStartNumber);
            ParameterItem parameterItem = new ParameterItem(parameter, value);
            listParameters.Add(parameterItem);
            return string.Format("@{0}", parameter);
        }

        /// <summary>
        /// A conjunction is added only when the builder already holds text, so the first clause
        /// never starts with AND or OR.
        /// </summary>
        public static void AppendSqlConjunction(StringBuilder builder, bool orConjunction = false)
        {
            string conjunction = (orConjunction) ? " OR " : " AND ";
            if (builder.Length > 0) builder.Append(conjunction);
        }
        public static void AppendExtendedLetterInformation(dynamic mainList)
        {
            // mainList must be enumerable; an empty result returns at once, so no contact query is
            // sent.
            List<object> objectList = new List<object>(mainList);
            if (!objectList.Any()) return;

            List<Guid> entityUIDList = new List<Guid>();
            foreach (object o in objectList)
            {
                if (o is ILetterExtended)
                {
                    ILetterExtended letter = o as ILetterExtended;
                    entityUIDList.Add(letter.EntityUID);
                }
            }
            // The entity GUIDs are written into the query text as quoted literals, for example
            // ('a', 'b'), and are not passed as parameters.
            string guidList = BuildGuidStringForLetters(entityUIDList);
            string query = string.Format("SELECT * FROM AuxiliaryPrimaryContactReportView WHERE EntityUID in {0}", guidList);

            // A single query fetches contact rows for all entities; each row is then matched to
            // its contact row below.
            List<AuxiliaryPrimaryContactReportView> contactList = _reportingService.GetExtendedLetterInformation(query);

            foreach (object o in objectList)
            {
                if (!(o is ILetterExtended)) continue;

                ILetterExtended letter = o as ILetterExtended;

                // A row with no matching contact row keeps its current values.
                AuxiliaryPrimaryContactReportView contactInformation = contactList.FirstOrDefault(c => c.EntityUID == letter.EntityUID);
                if (contactInformation == null)
                {
                    continue;
                }

                // Each listed field is overwritten from the contact row, including with empty or
                // null values.
                letter.BusinessPhoneNumber = contactInformation.BusinessPhoneNumber;
                letter.CSREmail = contactInformation.CSREmail;
                letter.CSRPhoneNumber = contactInformation.CSRPhoneNumber;
                letter.CompanyName = contactInformation.CompanyName;
                letter.CustomerCSRName = contactInformation.CsrName;
                letter.CustomerProducerName = contactInformation.ProducerName;
                letter.Email = contactInformation.Email;
                letter.FaxPhoneNumber = contactInformation.FaxPhoneNumber;
                letter.FirstName = contactInformation.FirstName;
                letter.LastName = contactInformation.LastName;
                letter.MI = contactInformation.MI;
                letter.MailingCity = contactInformation.MailingCity;
                letter.MailingCounty = contactInformation.MailingCounty;
                letter.MailingState = contactInformation.MailingState;
                letter.MailingStreet1 = contactInformation.MailingStreet1;
                letter.MailingStreet2 = contactInformation.MailingStreet2;
                letter.MailingZip = contactInformation.MailingZip;
                letter.MobilePhoneNumber = contactInformation.MobilePhoneNumber;
                letter.PhysicalCity = contactInformation.PhysicalCity;
                letter.PhysicalCounty = contactInformation.PhysicalCounty;
                letter.PhysicalState = contactInformation.PhysicalState;
                letter.PhysicalStreet1 = contactInformation.PhysicalStreet1;
                letter.PhysicalStreet2 = contactInformation.PhysicalStreet2;
                letter.PhysicalZip = contactInformation.PhysicalZip;
                letter.Prefix = contactInformation.Prefix;
                letter.ProducerEmail = contactInformation.ProducerEmail;
                letter.ProducerPhoneNumber = contactInformation.ProducerPhoneNumber;
                letter.ResidentialPhoneNumber = contactInformation.ResidentialPhoneNumber;
                letter.Salutation = contactInformation.Salutation;
                letter.SecondaryFirstName = contactInformation.SecondaryFirstName;
                letter.SecondaryLastName = contactInformation.SecondaryLastName;
                letter.SecondarySalutation = contactInformation.SecondarySalutation;
                letter.Suffix = contactInformation.Suffix;
                letter.Website = contactInformation.Website;
                letter.ReferredBy = contactInformation.ReferredBy;
            }
        }

        public static void SetUpLetters(dynamic letterList, Guid? userUID)
        {
            List<object> objectList = new List<object>(letterList);
            // Agencies are fetched once and matched to each row by AgencyUID; a row whose agency
            // is absent gets a null agency.
            List<AgenciesView> agenciesList = _thinDataService.GetAgenciesViews(false);
            foreach (object o in objectList)
            {
                ILetter letter = o as ILetter;
                AgenciesView agency = agenciesList.Where(a => a.UID == letter.AgencyUID).FirstOrDefault();
                List<User> userList = _thinDataService.GetUsersList();
                // The user is null when no user has the given userUID, and the same user is found
                // for every row.
                User user = userList.FirstOrDefault(u => u.UID == userUID);
                if (letter != null)letter.SetUpLetterInfo(user, agency);
            }
        }
        
       /// <summary>
       /// Joins the GUIDs as quoted values separated by ", " inside parentheses, for example two
       /// GUIDs give ('g1', 'g2'); an empty list gives an empty string.
       /// </summary>
       public static string BuildGuidStringForLetters(List<Guid> guidList)
        {
            StringBuilder builder = new StringBuilder();
            if (guidList.Count > 0)
            {
                builder.Append("(");
                for (int i = 0; i < guidList.Count; i++)
                {
                    builder.Append(string.Format("'{0}'", guidList[i]));
                    if (i != guidList.Count - 1)
                        builder.Append(", ");
                }
                builder.Append(")");
            }
            return builder.ToString();
        }
        #endregion
    }
}
