/*
 * Describes a merge job as an output path and a list of input paths, and raises progress
 * notifications that carry a value and a state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace PDFSnSLib.Policy
{
    public class MergingInfo
    {
        public enum ProgressState
        {
            Initializing,
            Servicing,
            Stopping
        }

        public delegate void ProgressStatus(int value, ProgressState state);

        private String output_file;

        private List<String> input_files;

        public String OutputFile
        {
            set { output_file = value; }
            get { return output_file; }
        }

        public List<String> InputFiles
        {
            set { input_files = value; }
            get { return input_files; }
        }

        public event ProgressStatus ProgressStatusEvent;

        public void OnProgressStatusEvent(int i, ProgressState state)
        {
            // Copying the handler to a local means an unsubscribe between the check and the call
            // cannot turn the call into a null invocation. With no subscribers the call does
            // nothing.
            ProgressStatus handler = this.ProgressStatusEvent;
            if (!(handler == null))
                handler(i, state);
        }
    }
}
