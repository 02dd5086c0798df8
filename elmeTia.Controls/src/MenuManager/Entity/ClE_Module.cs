/*
 * Holds one menu entry as a plain record with settable properties: general data, permission flags,
 * and ordering and variant fields. Cl_Group, Cl_Module and Cl_Submodule wrap it. ClP_MenuManager
 * reads its Edit and Delete flags to choose which entries to save.
 */
using System;

namespace elmeTia.Controls.MenuManager.Entity
{
    public class ClE_Module
    {
        /// <summary>
        /// String properties start empty rather than null, so ControlName and the others can be
        /// read without null checks. Insert and Available stay at false, and Timestamp stays at
        /// DateTime.MinValue.
        /// </summary>
        public ClE_Module()
        {
            Name = string.Empty;
            Description = string.Empty;
            ControlName = string.Empty;
            SQL = string.Empty;
            Data = string.Empty;
            Edit = false;
            Delete = false;
            Default = false;
            DefaultForModule = false;
        }

        //Dane ogólne
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public short Type { get; set; }
        public int ParentId { get; set; }
        public string ControlName { get; set; }
        public string SQL { get; set; }
        public string Data { get; set; }
        public int Icon { get; set; }
        public int Position { get; set; }
        public int ProgramId { get; set; }
        public int EditingUserId { get; set; }
        public DateTime Timestamp { get; set; }

        //Uprawnienia
        public bool Insert { get; set; }
        public bool Edit { get; set; }
        public bool Delete { get; set; }
        public bool Available { get; set; } //pochodne uprawnienia, określa czy dany element (moduł/folder) jest dostępny

        public int OrderObjectId { get; set; }
        public bool Default { get; set; }
        public bool DefaultForModule { get; set; }
        public int VariantUserId { get; set; }
    }
}
