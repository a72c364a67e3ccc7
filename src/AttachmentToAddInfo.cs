/*
 * Serializable pair of an attachment name and its contents, both held as strings.
 */
using System;

namespace InterceptorContext
{
    [Serializable]
    public class AttachmentToAddInfo
    {
        public AttachmentToAddInfo(string name, string contents)
        {
            Name = name;
            Contents = contents;
        }

        /// <summary>
        /// The parameterless constructor is private and leaves both properties null.
        /// </summary>
        private AttachmentToAddInfo()
        {
        }

        public string Name { get; private set; }

        public string Contents { get; private set; }
    }
}
