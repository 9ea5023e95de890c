/*
 * Bundles the inputs for one PSSOperation: the operation, the input and output paths, either a
 * policy or a list of empty signature fields, and optional watermark data. Values come through the
 * constructors or the plain get/set properties, which do no checks, and any field a constructor
 * does not take stays null until its property is set.
 */
using System;
using System.Collections.Generic;
using PDFSnSLib;

namespace PDFSnS
{
    class PSSOperationsParam
    {

        private PSSOperation _operation;
        private String _input_path;
        private String _output_path;
        private PDFSnSPolicy _policy;

        private List<EmptySignatureField> _empty_signature_fields;
        private WatermarkInfo _watermarkInfo;

        public String InputPath
        {
            get { return _input_path; }
            set { _input_path = value; }
        }

        public String OutputPath
        {
            get { return _output_path; }
            set { _output_path = value; }
        }

        public PDFSnSPolicy Policy
        {
            get { return _policy; }
            set { _policy = value; }
        }

        public PSSOperation Operation
        {
            get { return _operation; }
            set { _operation = value; }
        }

        public List<EmptySignatureField> EmptySignatureFields
        {
            get { return _empty_signature_fields; }
            set { _empty_signature_fields = value; }
        }

        public WatermarkInfo WatermarkInfo
        {
            get { return _watermarkInfo; }
            set { _watermarkInfo = value; }
        }

        public PSSOperationsParam() { }

        /// <summary>
        /// Takes the empty signature field list instead of a policy, so Policy stays null here.
        /// </summary>
        public PSSOperationsParam(PSSOperation operation,
            String inputPath,
            String outputPath,
            List<EmptySignatureField> emptySignatureFields)
        {
            _operation = operation;
            _input_path = inputPath;
            _output_path = outputPath;
            _empty_signature_fields = emptySignatureFields;
        }

        /// <summary>
        /// Takes a policy instead of a field list, so EmptySignatureFields stays null; neither
        /// constructor sets WatermarkInfo.
        /// </summary>
        public PSSOperationsParam(PSSOperation operation,
                            String inputPath,
                            String outputPath,
                            PDFSnSPolicy policy)
        {
            _operation = operation;
            _input_path = inputPath;
            _output_path = outputPath;
            _policy = policy;
        }
    }
}
