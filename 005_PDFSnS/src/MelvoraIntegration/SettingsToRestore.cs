/*
 * Plain holder for three values kept together so they can be restored later: a flag for non-blank
 * field modifications, a flag for annotation edits and a collaboration info manager. The flags
 * start false and the manager null.
 */
namespace PDFSnS.MelvoraIntegration
{
    public class SettingsToRestore
    {
        bool _nonBlankFieldModifications;
        MelvoraCollaborationInfoManager _melvoraCollaboratorInfoMgr;
        bool _annotationEdited;

        public bool NonBlankFieldModifications
        {
            get { return _nonBlankFieldModifications; }
            set { _nonBlankFieldModifications = value; }
        }
        public MelvoraCollaborationInfoManager MelvoraCollaboratorInfoMgr
        {
            get { return _melvoraCollaboratorInfoMgr; }
            set { _melvoraCollaboratorInfoMgr = value; }
        }       
        public bool AnnotationEdited
        {
            get { return _annotationEdited; }
            set { _annotationEdited = value; }
        }
    }
}
