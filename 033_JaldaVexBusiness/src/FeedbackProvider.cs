using System;
using System.Collections.Generic;

namespace JaldaVex.Business
{
    /// <summary>
    /// <para>Provider that provides to its clients FeedbackBuffers.</para>
    /// </summary>
    public class FeedbackProvider : IFeedbackProvider
    {
        /// <summary>
        /// <para>Constructor that initializes a Feedback Provider.</para>
        /// </summary>
        public FeedbackProvider()
        {
            this.buffers = new Dictionary<string, IFeedbackBuffer>();
        }

        /// <summary>
        /// <para>Gets the Dictionary of feedback buffers.</para>
        /// </summary>
        public Dictionary<string, IFeedbackBuffer> Buffers
        {
            get
            {
                return this.buffers;
            }
        }

        /// <summary>
        /// <para>Method to add a buffer to the provider.</para>
        /// </summary>
        /// <param name="name">the name of the buffer to be associated toward the key</param>
        /// <param name="buffer">the reference of a buffer to be added</param>
        public void AddBuffer(string name, IFeedbackBuffer buffer)
        {
            if (String.IsNullOrEmpty(name) || buffer == null)
            {
                throw new ArgumentNullException("name", Messages.AttemptingToAddUnnamedBuffer);
            }

            // Names containing spaces are rejected, because buffer names must be usable as
            // resource keys.
            if (name.Contains(" "))
            {
                throw new ArgumentException("name", Messages.BufferNameMustBeResourceKey);
            }

            try
            {
                this.buffers.Add(name, buffer);
            }
            catch (Exception e)
            {
                // A duplicate name surfaces as InvalidOperationException wrapping the dictionary
                // error.
                throw new InvalidOperationException(Messages.ErrorAddingFeedbackBuffer + name, e);
            }
        }

        /// <summary>
        /// <para>Method to access a buffer via its explicit name.</para>
        /// </summary>
        /// <param name="name">the name of the buffer</param>
        public IFeedbackBuffer GetBuffer(string name)
        {
            // An unknown name throws KeyNotFoundException.
            return this.buffers[name];
        }

        /// <summary>
        /// <para>Method to remove a buffer from the provider.</para>
        /// </summary>
        /// <param name="name">the name of the buffer to be removed</param>
        public void DeleteBuffer(string name)
        {
            this.buffers.Remove(name);
        }

        // Field to hold the buffers to which a reference will be given to a client
        private Dictionary<string, IFeedbackBuffer> buffers;
    }
}
