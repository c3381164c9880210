/*
 * Holds one project's stored workbench state, a project name and a list of workbench items, both
 * marked as data-contract members for serialization. Initialize fills both from a DTE project, and
 * ValidateAtLoad repairs a missing item list after loading, so the list is usable on either path.
 * Walk writes each item's name to the debug log.
 */
#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EnvDTE;

#endregion

namespace SyvoRix.CodeSMART.Features.CodeMap.Workbench
{
    [DataContract]
    internal class ProjectData : ProjectDataBase
    {
        public ProjectData()
        {
        }

        [DataMember]
        public string ProjectName { get; set; }

        [DataMember]
        public List<WorkbenchDataItem> DataItems { get; set; }

        /// <summary>
        /// Sets the project name and starts a fresh empty item list, replacing any existing items;
        /// if reading the project throws, the error is only logged and the name may stay unset.
        /// </summary>
        public void Initialize(Project project)
        {
            try
            {
                ProjectName = project.Name;
                DataItems = new List<WorkbenchDataItem>();
            }
            catch (Exception err)
            {
                DebugLog.LogException(err);
            }
        }

        public void ValidateAtLoad()
        {
            try
            {
                // Data-contract deserialization does not run the constructor, so the list is null
                // when absent from stored data; an empty one lets callers add items without null
                // checks.
                if (DataItems == null) DataItems = new List<WorkbenchDataItem>();
            }
            catch (Exception err)
            {
                DebugLog.LogException(err);
            }
        }

        public void Walk()
        {
            if (DataItems == null)
            {
                DebugLog.LogMessage("Null DataItems");
                return;
            }

            DebugLog.LogMessage("Dumping workbench data...");
            // Logs one line per item, and nothing when the list is empty.
            foreach (var item in DataItems) DebugLog.LogConditionalFormat(true, "Name: {0}", new object[] { item.ItemName });
        }
    }
}
