/*
 * Holds the state of one document under check: its source (FilePath, FileExtension), its plain
 * text and RTF content, and the check's status, progress, plagiarism percentage and search
 * results. Every property reads or writes its backing field, except FileName, which is computed
 * from FilePath.
 */
using System.Collections.Generic;
using System.IO;

namespace PFSearch
{
    public class Document
    {
        private string filePath;
        private string fileExtension;
        private string text;
        private string rtf;
        private CheckStatus currentStatus;
        private int checkProgress;
        private decimal plagiarismPercentage;
        private List<PlagiarismSearchResultData> searchResult;

        public Document()
        {
        }

        public string FilePath
        {
            get
            {
                return filePath;
            }
            set
            {
                filePath = value;
            }
        }
        /// <summary>
        /// Derived on each read: C:\docs\essay.txt gives essay, and a null FilePath gives null.
        /// </summary>
        public string FileName
        {
            get
            {
                return Path.GetFileNameWithoutExtension(FilePath);
            }
        }

        /// <summary>
        /// Stored separately and not taken from FilePath, so it keeps whatever value was assigned.
        /// </summary>
        public string FileExtension
        {
            get
            {
                return fileExtension;
            }
            set
            {
                fileExtension = value;
            }
        }

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        public string Rtf
        {
            get
            {
                return rtf;
            }
            set
            {
                rtf = value;
            }
        }

        public CheckStatus CurrentStatus
        {
            get
            {
                return currentStatus;
            }
            set
            {
                currentStatus = value;
            }
        }

        public int CheckProgress
        {
            get
            {
                return checkProgress;
            }
            set
            {
                checkProgress = value;
            }
        }

        public decimal PlagiarismPercentage
        {
            get
            {
                return plagiarismPercentage;
            }
            set
            {
                plagiarismPercentage = value;
            }
        }

        /// <summary>
        /// Null until assigned, since the constructor sets no fields; likewise CheckProgress starts
        /// at 0 and PlagiarismPercentage at 0.
        /// </summary>
        public List<PlagiarismSearchResultData> SearchResult
        {
            get
            {
                return searchResult;
            }
            set
            {
                searchResult = value;
            }
        }

    }

}
