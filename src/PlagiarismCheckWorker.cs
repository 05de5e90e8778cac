using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Cache;
using HtmlAgilityPack;

namespace PFSearch
{
	/// <summary>
	/// Holds the shingle batches and criteria for one check run.
	/// </summary>
	public class PlagiarismCheckWorker : BackgroundWorker
    {

		#region Variables
        public List<List<Shingle>> Shingles;
        public CheckCriteria CheckCriteria;
		#endregion

        #region ctor
        public PlagiarismCheckWorker()
        {
            
          
        }
        #endregion

        public void StartCheck()
        {
            
          
        }
    }
}
