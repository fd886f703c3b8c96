/*
 * Lists DOM exception kinds with explicit values 0 through 14, so the stored or cast integers stay
 * the same even if members are reordered in source.
 */
using UnityEngine;

namespace SVGImporter.Document
{
    public enum DOMExceptionType
    {
        IndexSizeErr = 0,
        DomstringSizeErr = 1,
        HierarchyRequestErr = 2,
        WrongDocumentErr = 3,
        InvalidCharacterErr = 4,
        NoDataAllowedErr = 5,
        NoModificationAllowedErr = 6,
        NotFoundErr = 7,
        NotSupportedErr = 8,
        InuseAttributeErr = 9,
        InvalidStateErr = 10,
        SyntaxErr = 11,
        InvalidModificationErr = 12,
        NamespaceErr = 13,
        InvalidAccessErr = 14
    }
}
