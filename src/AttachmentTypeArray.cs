/*
 * Holds a fixed-length set of attachments that the host fills slot by slot through Set and that
 * Service reads back whole; the explicit cast turns the same set into attachment ids for requests.
 */
using System.Runtime.InteropServices;
using EWS.EWS;

namespace EWS
{
    /// <summary>
    /// Attachments handed between the host and Service.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class AttachmentTypeArray : _AttachmentTypeArray
    {
        private AttachmentType[] attachments;

        /// <summary>
        /// The count fixes the length for good, and every slot starts as null.
        /// </summary>
        public AttachmentTypeArray(int count)
        {
            attachments = new AttachmentType[count];
        }

        public AttachmentType[] Attachments
        {
            get { return attachments; }
        }

        public void Set(int i, AttachmentType attachment)
        {
            // i must lie from 0 to count minus one, or the array throws.
            attachments[i] = attachment;
        }

        /// <summary>
        /// The ids of the attachments, for GetAttachment and DeleteAttachment.
        /// </summary>
        public static explicit operator RequestAttachmentIdType[](AttachmentTypeArray array)
        {
            // Each slot must be set first, since reading AttachmentId from a null slot throws.
            RequestAttachmentIdType[] ids = new RequestAttachmentIdType[array.attachments.Length];
            for (int i = 0; i < ids.Length; ++i)
            {
                ids[i] = array.attachments[i].AttachmentId;
            }
            return ids;
        }
    }
}
