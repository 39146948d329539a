/*
 * A named SQL parameter; the reporting service binds it as "@" plus Name, passing Guids as
 * strings.
 */
namespace ReportEntities.Reports
{
    public class ParameterItem
    {
        public ParameterItem(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }
}
