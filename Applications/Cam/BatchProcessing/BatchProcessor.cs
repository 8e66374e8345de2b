/*
 * Runs a batch conversion of CAM, DSTV and FENICE piece files. ProcessFiles first asks
 * ResolveOutputFiles for an output name and format for each input, using the OutputPath,
 * OutputFilenamePrefix and OutputFileType properties. It then loads each input as a PieceView,
 * runs every BatchOperation on it in list order and saves it in the resolved format. All progress
 * goes through LogMessage, which writes to the log stream when one is open and raises
 * MessageLogged. The static GetValue and SetValue read and write one named parameter of a hole,
 * scribe, piece or cut feature, selected by a FeatureType and a matching parameter enum.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TALLENEX.CamDstv;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.Cam.BatchProcessing
{
    public class BatchProcessor
    {
        #region Enums
        /// <summary>
        /// Target format for saved files. Invalid is the zero value, so a new processor starts with
        /// it, and ResolveOutputFiles refuses to run until OutputFileType is set. MatchInputFile
        /// picks the format for each file from its input extension.
        /// </summary>
        public enum FileOutputType
        {
            Invalid,
            MatchInputFile,
            DSTV,
            CAM,
            FENICE,
        }

        /// <summary>
        /// Severity carried with each message to MessageLogged handlers; the log stream receives
        /// only the text.
        /// </summary>
        public enum LogLevel
        {
            Information,
            Warning,
            Error
        }
        #endregion

        #region Public
        /// <summary>
        /// Raised once per logged message with its level and text, after the text is written to the
        /// log stream.
        /// </summary>
        public event EventHandler<MessageLoggedEventArgs> MessageLogged;

        public BatchProcessor()
        {
        }

        public FileOutputType OutputFileType
        {
            get { return mOutputFileType; }
            set { mOutputFileType = value; }
        }

        public string OutputFilenamePrefix
        {
            get { return mOutputFilenamePrefix; }
            set { mOutputFilenamePrefix = value; }
        }

        public string OutputPath
        {
            get { return mOutputPath; }
            set { mOutputPath = value; }
        }

        public List<BatchOperation> BatchOperations
        {
            get { return mBatchOperations; }
            set { mBatchOperations = value; }
        }

        /// <summary>
        /// Sends one message to both outputs: the stream is skipped when none is open, and the
        /// event is skipped when no handler is attached.
        /// </summary>
        internal void LogMessage(LogLevel logLevel, string message)
        {
            if (mLogStream != null)
            {
                mLogStream.WriteLine(message);
            }

            if (MessageLogged != null)
            {
                MessageLogged(this, new MessageLoggedEventArgs(logLevel, message));
            }
        }

        /// <summary>
        /// Formats the message with string.Format before logging; a placeholder index beyond the
        /// supplied args throws FormatException, while surplus args are ignored.
        /// </summary>
        internal void LogMessage(LogLevel logLevel, string message, params object[] args)
        {
            LogMessage(logLevel, string.Format(message, args));
        }

        /// <summary>
        /// Converts every input file in order. Output names and types come from ResolveOutputFiles
        /// up front, so an unset output type or an unmatched extension throws before any file is
        /// loaded. A file that fails to load is counted and skipped while the rest go on. The final
        /// summary counts only load failures, since a FENICE save that returns false logs a warning
        /// without adding to the count.
        /// </summary>
        public void ProcessFiles(ICollection<string> inputFileNames, ICollection<string> feniceMachineParameterFileNames)
        {
            // An empty batch logs an error and returns before output resolution, so no exception
            // is raised even when OutputFileType is still Invalid.
            if (inputFileNames.Count == 0)
            {
                LogMessage(LogLevel.Error, CamViewerStrings.NoFilesToProcess);
                return;
            }

            LogMessage(LogLevel.Information, CamViewerStrings.StartedProcessing, inputFileNames.Count);

            List<string> outputFileNames;
            List<FileOutputType> outputFileTypes;

            ResolveOutputFiles(inputFileNames, out outputFileNames, out outputFileTypes);

            int numFilesFailed = 0;

            // The three lists share one index: entry ii of outputFileNames and outputFileTypes
            // belongs to input ii, because ResolveOutputFiles adds one of each per input in the
            // same enumeration order. ElementAt indexes directly when the collection is a list and
            // otherwise walks it from the start on each call.
            for (int ii = 0; ii < inputFileNames.Count; ii++)
            {
                string inputFilePathName = inputFileNames.ElementAt(ii);
                string outputFilePathName = outputFileNames.ElementAt(ii);
                FileOutputType outputFileType = outputFileTypes.ElementAt(ii);

                if (outputFileType == FileOutputType.Invalid)
                {
                    throw new Exception("BatchProcessor::ProcessFiles Output file type is invalid");
                }

                LogMessage(LogLevel.Information, "----------------------------------------------------------------------------------------", inputFilePathName);
                LogMessage(LogLevel.Information, CamViewerStrings.LoadingCamFile, inputFilePathName);
                PieceView pieceView = PieceView.LoadCamFile(inputFilePathName, false, false);

                // A null PieceView means the load failed; the file is counted as failed and no
                // output is written for it.
                if (pieceView == null)
                {
                    LogMessage(LogLevel.Error, CamViewerStrings.ErrorLoadingCamFile, inputFilePathName);
                    numFilesFailed++;
                    continue;
                }
                else
                {
                    List<Tuple<LogLevel, string>> logList;

                    // Every operation runs on the same PieceView in list order, so each sees the
                    // changes of the ones before it, and all changes are in place before the save
                    // below. Each operation hands back its messages, which are forwarded with
                    // their own levels.
                    foreach (BatchOperation operation in mBatchOperations)
                    {
                        operation.Process(out logList, pieceView);

                        foreach (Tuple<LogLevel, string> log in logList)
                        {
                            LogMessage(log.Item1, log.Item2);
                        }
                    }

                    if (outputFileType == FileOutputType.CAM)
                    {
                        // Scribes are cleared from the piece, with their count logged, before a
                        // CAM save, so CAM output carries no scribes; the other formats are saved
                        // with the piece as the operations left it.
                        RemovePieceScribing(pieceView);
                        pieceView.SavePiece(outputFilePathName, 30);
                        LogMessage(LogLevel.Information, CamViewerStrings.SavedCamFileCaption, outputFilePathName);
                    }
                    else if (outputFileType == FileOutputType.DSTV)
                    {
                        pieceView.SavePieceAsDstv(outputFilePathName, TALLENEX.CamDstv.ParDstv.NotchVersion.OnLineBase);
                        LogMessage(LogLevel.Information, CamViewerStrings.SavedCamFileCaption, outputFilePathName);
                    }
                    else if (outputFileType == FileOutputType.FENICE)
                    {
                        // The machine parameter file is taken from the same index as the input;
                        // with no list, or a list shorter than the inputs, null is passed instead.
                        string feniceMachineParametersFilePathName = null;
                        if (feniceMachineParameterFileNames != null && feniceMachineParameterFileNames.Count > ii)
                        {
                            feniceMachineParametersFilePathName = feniceMachineParameterFileNames.ElementAt(ii);
                        }

                        // A false return logs a warning only; the file is not added to the failure
                        // count.
                        if (pieceView.SavePieceAsFenice(outputFilePathName, feniceMachineParametersFilePathName))
                        {
                            LogMessage(LogLevel.Information, CamViewerStrings.SavedCamFileCaption, outputFilePathName);
                        }
                        else
                        {
                            LogMessage(LogLevel.Warning, CamViewerStrings.NotSavedFiniceCamFileCaption, outputFilePathName);
                        }
                    }
                }
            }

            if (numFilesFailed > 0)
            {
                LogMessage(LogLevel.Error, CamViewerStrings.FailedToProcess, numFilesFailed, inputFileNames.Count);
            }
            else
            {
                LogMessage(LogLevel.Information, CamViewerStrings.SuccessfullyProcessed, inputFileNames.Count);
            }
        }

        /// <summary>
        /// Builds one output name and one resolved type per input, in input enumeration order. The
        /// name is the input name moved to OutputPath when set, then given OutputFilenamePrefix
        /// when set, then given the target format's extension. Example: input beam.cam with prefix
        /// X_ and type DSTV becomes X_beam.cam and then X_beam.nc1, placed in OutputPath.
        /// </summary>
        public void ResolveOutputFiles(ICollection<string> inputFileNames, out List<string> outputFileNames, out List<FileOutputType> outputFileTypes)
        {
            outputFileNames = new List<string>();
            outputFileTypes = new List<FileOutputType>();

            // Checked before the loop, so a missing choice fails even for inputs that would
            // otherwise resolve.
            if (mOutputFileType == FileOutputType.Invalid)
            {
                throw new Exception("BatchProcessor::ResolveOutputFiles Output file type has not been set");
            }

            foreach (var inputFileName in inputFileNames)
            {
                //Construct output filename from input filename and the output properties defined in the user interface
                var outputFileName = string.Copy(inputFileName);
                if (mOutputPath != null && mOutputPath.Length > 0)
                {
                    outputFileName = ReplacePath(outputFileName, mOutputPath);
                }

                if (mOutputFilenamePrefix != null && mOutputFilenamePrefix.Length > 0)
                {
                    outputFileName = AddPrefix(outputFileName, mOutputFilenamePrefix);
                }

                FileOutputType outputFileType = FileOutputType.DSTV;


                // Extension tests ignore case, so BEAM.CAM counts as a CAM file. The .nc and .nc1
                // tests do not overlap, because a name ending in .nc1 does not end in .nc.
                bool bIssCamFile = inputFileName.EndsWith(".cam", true, CultureInfo.InvariantCulture);
                bool bIsNcFile = inputFileName.EndsWith(".nc", true, CultureInfo.InvariantCulture);
                bool bIsNc1File = inputFileName.EndsWith(".nc1", true, CultureInfo.InvariantCulture);
                bool bIsFncFile = inputFileName.EndsWith(".fnc", true, CultureInfo.InvariantCulture);

                //Resolve to 'Match input file type'
                if (mOutputFileType == FileOutputType.MatchInputFile)
                {
                    // Under MatchInputFile the name keeps its extension and only the type is
                    // chosen: .cam gives CAM, .nc or .nc1 gives DSTV, .fnc gives FENICE. Any other
                    // extension throws and aborts the whole batch.
                    if (bIssCamFile)
                    {
                        outputFileType = FileOutputType.CAM;
                    }
                    else if (bIsNcFile || bIsNc1File)
                    {
                        outputFileType = FileOutputType.DSTV;
                    }
                    else if (bIsFncFile)
                    {
                        outputFileType = FileOutputType.FENICE;
                    }
                    else
                    {
                        throw new Exception("batchProcessor::ProcessFiles - Cannot match file format for " + inputFileName);
                    }
                }
                else
                {
                    // A fixed target type applies to every file. Known extensions of the other
                    // formats are changed to the target's extension. An input already in the
                    // target format, or with an unrecognised extension, keeps its name; for
                    // example readme.txt under DSTV stays readme.txt and is still saved as DSTV.
                    outputFileType = mOutputFileType;

                    if (mOutputFileType == FileOutputType.DSTV)
                    {
                        if (bIssCamFile)
                        {
                            outputFileName = Path.ChangeExtension(outputFileName, ".nc1");
                        }
                        else if (bIsFncFile)
                        {
                            outputFileName = Path.ChangeExtension(outputFileName, ".nc1");
                        }
                    }
                    else if (mOutputFileType == FileOutputType.CAM)
                    {
                        if (bIsNcFile)
                        {
                            outputFileName = Path.ChangeExtension(outputFileName, ".cam");
                        }
                        else if (bIsNc1File)
                        {
                            outputFileName = Path.ChangeExtension(outputFileName, ".cam");
                        }
                        else if (bIsFncFile)
                        {
                            outputFileName = Path.ChangeExtension(outputFileName, ".cam");
                        }
                    }
                    else if (mOutputFileType == FileOutputType.FENICE)
                    {
                        if (bIssCamFile)
                        {
                            outputFileName = Path.ChangeExtension(outputFileName, ".fnc");
                        }
                        else if (bIsNcFile)
                        {
                            outputFileName = Path.ChangeExtension(outputFileName, ".fnc");
                        }
                        else if (bIsNc1File)
                        {
                            outputFileName = Path.ChangeExtension(outputFileName, ".fnc");
                        }
                    }
                    else
                    {
                        // Invalid is rejected above and MatchInputFile has its own branch, so this
                        // is reached only for a type value outside the named ones.
                        throw new Exception("batchProcessor::ProcessFiles - Unhandled file output type: " + mOutputFileType);
                    }
                }

                outputFileNames.Add(outputFileName);
                outputFileTypes.Add(outputFileType);
            }
        }
        #endregion

        #region Private Implementation
        /// <summary>
        /// Keeps only the file name of pathFile and places it in the given folder, so the input's
        /// own folder is dropped.
        /// </summary>
        private string ReplacePath(string pathFile, string path)
        {
            string path_file = Path.Combine(path, Path.GetFileName(pathFile));

            return path_file;
        }

        /// <summary>
        /// Splits the path into folder, bare name and extension and puts the prefix before the bare
        /// name only; for example out/beam.cam with prefix X_ becomes out/X_beam.cam.
        /// </summary>
        private string AddPrefix(string path, string prefix)
        {
            string dir       = Path.GetDirectoryName(path);
            string file      = Path.GetFileNameWithoutExtension(path);
            string extension = Path.GetExtension(path);
            string modified  = prefix + file + extension;

            return Path.Combine(dir, modified);
        }

        /// <summary>
        /// Clears the scribe collection in place on the loaded piece and logs how many were
        /// removed; a piece without scribes is left alone and logs nothing.
        /// </summary>
        private void RemovePieceScribing(PieceView pieceView)
        {
            if (pieceView.Scribes.Count > 0)
            {
                LogMessage(LogLevel.Information, CamViewerStrings.RemovingScribes, pieceView.Scribes.Count);
                pieceView.Scribes.Clear();
            }
        }
        #endregion

        /// <summary>
        /// Reads one parameter of a feature as a boxed value. featureType decides which class
        /// feature is cast to and which enum parameterType is read as. The result is null when
        /// feature is not of the expected class, when the parameter has no case, or when the
        /// feature type has no case. PieceDimensions yields PieceLength for any parameterType, and
        /// hole diameters come back in millimetres.
        /// </summary>
        public static object GetValue(FeatureType featureType, Enum parameterType, object feature)
        {
            object value = null;

            switch(featureType)
            {
                case FeatureType.Hole:
                {
                    HoleView holeParameters = feature as HoleView;

                    if (holeParameters != null)
                    {
                        HoleParameters eParameter = (HoleParameters)(object)parameterType;
                        switch (eParameter)
                        {
                            case HoleParameters.HoleType:
                                value = holeParameters.HoleType;
                                break;

                            case HoleParameters.Diameter:
                                value = holeParameters.Diameter.Millimeters;
                                break;

                            case HoleParameters.PositionX:
                                value = holeParameters.Position.X;
                                break;

                            case HoleParameters.PositionY:
                                value = holeParameters.Position.Y;
                                break;

                            case HoleParameters.SlotLength:
                                value = holeParameters.SlotLength;
                                break;

                            case HoleParameters.SlotAngle:
                                value = holeParameters.SlotAngleDegrees;
                                break;

                            case HoleParameters.Face:
                                value = holeParameters.Face;
                                break;
                        }
                    }
                }
                break;

                case FeatureType.Scribe:
                {
                    Scribe scribeParameters = feature as Scribe;

                    if (scribeParameters != null)
                    {
                        ScribeParameters eParameter = (ScribeParameters)(object)parameterType;
                        switch (eParameter)
                        {
                            case ScribeParameters.TextSizeBatch:
                                value = scribeParameters.Text.Height;
                                break;

                            case ScribeParameters.TextRotationBatch:
                                value = scribeParameters.Text.Angle;
                                break;

                            case ScribeParameters.TextContentBatch:
                                value = scribeParameters.Text.Name;
                                break;
                        }
                    }
                }
                break;

                case FeatureType.PieceDimensions:
                {
                    PieceView pieceView = feature as PieceView;

                    if(pieceView != null)
                    {
                        value = pieceView.PieceLength;
                    }
                }
                break;

                case FeatureType.Cuts:
                {
                    CopeParameters copeParameters = feature as CopeParameters;

                    if(copeParameters != null)
                    {
                        CutsFilters eParameter = (CutsFilters)(object)parameterType;
                        switch(eParameter)
                        {
                            case CutsFilters.CutType:
                                value = copeParameters.Pattern.CutType;
                                break;

                            case CutsFilters.PrimaryCutFace:
                                // With no coping axes the face stays FaceType.Unknown; otherwise
                                // the first coping axis is taken as the primary cut face.
                                value = FaceType.Unknown;
                                if (copeParameters.Pattern.CopingAxes.Count > 0)
                                {
                                    FaceType copingAxis = copeParameters.Pattern.CopingAxes[0];

                                    value = copingAxis;
                                }
                                break;

                            case CutsFilters.PrimaryCutFaceSide:
                                value = copeParameters.CopeSide;
                                break;

                            case CutsFilters.PrimaryCutFaceSpan:
                                // Span stays CopeSide.Unknown when there is no coping axis or the
                                // first axis has no profile pattern; the ContainsKey check keeps
                                // the lookup from failing on a missing key.
                                value = CopeSide.Unknown;
                                if (copeParameters.Pattern.CopingAxes.Count > 0)
                                {
                                    FaceType copingAxis = copeParameters.Pattern.CopingAxes[0];

                                    if(copeParameters.Pattern.ProfilePatterns.ContainsKey(copingAxis))
                                    {
                                        value = copeParameters.Pattern.ProfilePatterns[copingAxis].Span;
                                    }
                                }
                                break;
                        }
                    }
                }
                break;
            }

            return value;
        }

        /// <summary>
        /// Writes one parameter of a feature from a boxed value, choosing the class and parameter
        /// enum the same way as GetValue. Each value is unboxed to an exact type, so a boxed int
        /// passed where a double is expected throws InvalidCastException. Feature types without a
        /// case here, such as Cuts, and features not of the expected class are left unchanged.
        /// </summary>
        public static void SetValue(FeatureType featureType, Enum parameterType, object feature, object value)
        {
            switch (featureType)
            {
                case FeatureType.Hole:
                {
                    HoleView holeParameters = feature as HoleView;

                    if (holeParameters != null)
                    {
                        HoleParameters eParameter = (HoleParameters)(object)parameterType;
                        switch (eParameter)
                        {
                            case HoleParameters.HoleType:
                                holeParameters.HoleType = (HoleType)value;
                                // Setting the type to PopMark also sets the diameter to zero.
                                if(holeParameters.HoleType == HoleType.PopMark)
                                {
                                    holeParameters.Diameter = (Length)0.0;
                                }
                                break;

                            case HoleParameters.Diameter:
                                holeParameters.Diameter = (Length)(double)value;
                                break;

                            case HoleParameters.PositionX:
                                // The position is replaced as a whole, keeping the other
                                // coordinate; for example setting X to 50 on (10, 20) gives (50,
                                // 20).
                                holeParameters.Position = new Vector2((double)value, holeParameters.Position.Y);
                                break;

                            case HoleParameters.PositionY:
                                holeParameters.Position = new Vector2(holeParameters.Position.X, (double)value);
                                break;

                            case HoleParameters.SlotLength:
                                holeParameters.SlotLength = (double)value;
                                break;

                            case HoleParameters.SlotAngle:
                                holeParameters.SlotAngleDegrees = (double)value;
                                break;

                            case HoleParameters.Face:
                                holeParameters.Face = (FaceType)value;
                                break;
                        }
                    }
                }
                break;

                case FeatureType.Scribe:
                {
                    Scribe scribeParameters = feature as Scribe;

                    if (scribeParameters != null)
                    {
                        ScribeParameters eParameter = (ScribeParameters)(object)parameterType;
                        switch (eParameter)
                        {
                            case ScribeParameters.TextSizeBatch:
                                scribeParameters.Text.Height = (double)value;
                                break;

                            case ScribeParameters.TextRotationBatch:
                                scribeParameters.Text.Angle  = (double)value;
                                break;

                            case ScribeParameters.TextContentBatch:
                                scribeParameters.Text.Name   = (string)value;
                                break;
                        }
                    }
                }
                break;

                case FeatureType.PieceDimensions:
                {
                    PieceView pieceView = feature as PieceView;

                    if(pieceView != null)
                    {
                        // Piece length cannot be set through this path: any PieceView here throws,
                        // while a feature of another class is ignored.
                        throw new Exception("BatchProcessor::SetValue - Piece length being set. Use chop extend only!");
                    }
                }
                break;
            }
        }

        #region Private Data
        /// <summary>
        /// Optional text log; LogMessage checks it for null before each write.
        /// </summary>
        private StreamWriter mLogStream;

        /// <summary>
        /// Operations applied to every loaded piece in list order. The list starts empty, so with
        /// no operations ProcessFiles only converts files.
        /// </summary>
        private List<BatchOperation> mBatchOperations = new List<BatchOperation>();

        private FileOutputType       mOutputFileType;
        private string               mOutputFilenamePrefix;
        private string               mOutputPath;
        #endregion
    }
}
