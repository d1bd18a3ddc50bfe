/*
 * A view model for a grid of scripts whose data lives in the repository manager. Selecting a
 * script loads it into a rich-text editor service. Adding a script creates it through the
 * repository and selects it. Removal deletes every script in the `SelectedScripts` list, but
 * whether removal is enabled depends only on the single `SelectedScript`.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Interfaces.Commands;
using TallaRen.Vesta.Configurator.Services;
using TallaRen.Vesta.Configurator.ViewModels.Base;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Core;

namespace TallaRen.Vesta.Configurator.ViewModels.UserControls
    {
    public sealed class ScriptGridViewModel :  ElementNavBarViewModel, IAddElement, IRemoveElement
        {
        private IRepositoryManager rt;
        private Script selectedScript;
        public ScriptGridViewModel(IRepositoryManager manager)
            {
            // The manager owns the `Scripts` collection, so the grid binds straight to it, and
            // adds and removals made through the manager appear there.
            rt = manager;
            SelectedScripts = new List<Script>();
            }
        public Script SelectedScript
            {
            get => selectedScript;
            set
                {
                // `SetValue` reports true only when the value changes, so reselecting the same
                // script does not reload the editor. Clearing the selection passes null to `Load`.
                if (SetValue(ref selectedScript, value))
                    {
                    ScriptRichTextService.Load(SelectedScript);
                    }
                }
            }
        /// <summary>
        /// The service is resolved on every access instead of being cached in a field.
        /// </summary>
        public IScriptRichTextService ScriptRichTextService => GetService<IScriptRichTextService>();
        public List<Script> SelectedScripts { get; set; }
        public ObservableCollection<Script> Scripts => rt.Scripts;

        public void OnShowAddElementCommandExecuted()
            {
            // Assigning through the property runs its setter, so the new script is at once loaded
            // into the editor.
            SelectedScript = rt.AddScript();
            }

        public bool CanAddElementViewCommandExecute()
            {
            return true;
            }

        public bool CanRemoveElementViewCommandExecute()
            {
            return SelectedScript != null;
            }

        public void OnShowRemoveElementCommandExecuted()
            {
            rt.RemoveScripts(SelectedScripts);
            }
        public string RemoveString => ResManager.Remove;
        }
    }
