namespace elmeTia.Utilities.Sphere.Utilities
{
    /// <summary>
    /// Typ dokumentu tworzonego przez Cl_Sphere.AddDocument.
    /// </summary>
    public enum E_SphereDocumentType
    {
        /// <summary>MM</summary>
        WT,
        /// <summary>PW</summary>
        GRN,
        /// <summary>RW</summary>
        GIN,
        /// <summary>ZD</summary>
        PO,
        /// <summary>ZK</summary>
        SO,
        /// <summary>PZ</summary>
        WR,
        /// <summary>WZ</summary>
        WS,
        /// <summary>FS</summary>
        SI,
        /// <summary>PA</summary>
        BoS,
        /// <summary>PAi</summary>
        BoSN
    }
}
