// Stand-in for SharePoint's server object model (not the real product): the farm's solution store.
// There are no timer jobs: deploying and retracting take effect at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace Microsoft.SharePoint.Administration
{
    [Flags]
    public enum SPSolutionDeploymentState
    {
        NotDeployed = 0,
        GlobalDeployed = 1,
        WebApplicationDeployed = 2,
        GlobalAndWebApplicationDeployed = 3
    }

    public class SPSolution
    {
        internal SPSolution(string path)
        {
            // Reading the package fails for a missing file, as adding it to the store would.
            File.ReadAllBytes(path);

            SolutionId = Guid.NewGuid();
            Name = Path.GetFileName(path);
            DeployedWebApplications = new Collection<SPWebApplication>();
            LanguagePacks = new SPSolutionLanguagePackCollection();
        }

        public Guid SolutionId { get; private set; }

        public string Name { get; private set; }

        public bool Deployed
        {
            get { return DeploymentState != SPSolutionDeploymentState.NotDeployed; }
        }

        public SPSolutionDeploymentState DeploymentState { get; private set; }

        public Collection<SPWebApplication> DeployedWebApplications { get; private set; }

        public bool JobExists
        {
            get { return false; }
        }

        /// <summary>
        /// The packages are not unpacked, so none is known to hold web application resources.
        /// </summary>
        public bool ContainsWebApplicationResource
        {
            get { return false; }
        }

        public SPSolutionLanguagePackCollection LanguagePacks { get; private set; }

        public void Deploy(DateTime dateTime, bool globalInstallWPPackDlls, bool force)
        {
            DeploymentState |= SPSolutionDeploymentState.GlobalDeployed;
        }

        public void Deploy(DateTime dateTime, bool globalInstallWPPackDlls, Collection<SPWebApplication> webApplications, bool force)
        {
            foreach (SPWebApplication app in webApplications)
            {
                DeployedWebApplications.Add(app);
            }

            DeploymentState |= SPSolutionDeploymentState.WebApplicationDeployed;
        }

        public void Retract(DateTime dateTime)
        {
            DeploymentState &= ~SPSolutionDeploymentState.GlobalDeployed;
        }

        public void Retract(DateTime dateTime, Collection<SPWebApplication> webApplications)
        {
            foreach (SPWebApplication app in new List<SPWebApplication>(webApplications))
            {
                DeployedWebApplications.Remove(app);
            }

            if (DeployedWebApplications.Count == 0)
            {
                DeploymentState &= ~SPSolutionDeploymentState.WebApplicationDeployed;
            }
        }
    }

    public sealed class SPSolutionLanguagePack : SPSolution
    {
        internal SPSolutionLanguagePack(string path, uint localeId)
            : base(path)
        {
            LocaleId = localeId;
        }

        public uint LocaleId { get; private set; }
    }

    /// <summary>
    /// Enumerates a snapshot, so solutions can be removed while the collection is walked.
    /// </summary>
    public sealed class SPSolutionCollection : IEnumerable<SPSolution>
    {
        readonly List<SPSolution> _solutions = new List<SPSolution>();

        public SPSolution Add(string path)
        {
            SPSolution solution = new SPSolution(path);

            if (_solutions.Exists(s => string.Equals(s.Name, solution.Name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new InvalidOperationException("A solution named " + solution.Name + " already exists.");
            }

            _solutions.Add(solution);

            return solution;
        }

        public void Remove(Guid id)
        {
            _solutions.RemoveAll(s => s.SolutionId == id);
        }

        public IEnumerator<SPSolution> GetEnumerator()
        {
            return new List<SPSolution>(_solutions).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public sealed class SPSolutionLanguagePackCollection : IEnumerable<SPSolutionLanguagePack>
    {
        readonly List<SPSolutionLanguagePack> _packs = new List<SPSolutionLanguagePack>();

        public SPSolutionLanguagePack Add(string path, uint lcid)
        {
            SPSolutionLanguagePack pack = new SPSolutionLanguagePack(path, lcid);

            _packs.Add(pack);

            return pack;
        }

        public void Remove(uint lcid)
        {
            _packs.RemoveAll(p => p.LocaleId == lcid);
        }

        public IEnumerator<SPSolutionLanguagePack> GetEnumerator()
        {
            return _packs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
