using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;
using System.Runtime.CompilerServices;

namespace ProteinPilotGroup2XmlReader.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    [CompilerGenerated]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("ProteinPilotGroup2XmlReader.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static string ImportSearchResultsDialogFilter
        {
            get
            {
                return ResourceManager.GetString("ImportSearchResultsDialogFilter");
            }
        }

        internal static string ImportSearchResultsDialogTitle
        {
            get
            {
                return ResourceManager.GetString("ImportSearchResultsDialogTitle");
            }
        }
    }
}
