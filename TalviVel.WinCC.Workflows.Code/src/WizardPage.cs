/*
 * Generic base page for the wizard that binds a view model of type T and supplies default answers
 * for the navigation buttons. Activating announces the Return, Exit and Proceed commands and
 * fetches T from the wizard's ViewModels dictionary by type name, or creates it there. It then
 * runs the OnActivating hook, sets the DataContext, runs OnActivated and subscribes
 * PropertyChanged. Navigating runs OnNavigating and unsubscribes unless the navigation was
 * cancelled. ParentContainer must be a WinCCWizard before activation, and cached models keep their
 * state when a page is shown again.
 */
using System;
using System.ComponentModel;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.Components;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows;

namespace TalviVel.WinCC.Workflows.Code
{
    public class WizardPage<T> : Page, IWizardPage, IHelp where T : ViewModelBase, new()
    {
        public T Model { get; set; }

        /// <summary>
        /// Backing value for CanProceed, which subclasses may change.
        /// </summary>
        protected bool canProceed = true;

        public WizardPage()
        {

        }

        public event WizardPageNavigateChangedHandler CanNavigateChanged;

        public event WizardPageNavigateRequestHandler Navigate;

        public virtual void Navigating(Direction direction, CancelEventArgs e)
        {
            OnNavigating(direction, e);
            // Unsubscribing after the override lets it still receive changes, and keeps the cached
            // model from calling into a page no longer shown. A cancelled navigation keeps the page
            // shown, so it stays subscribed.
            if (!e.Cancel)
            {
                Model.PropertyChanged -= PropertyChanged;
            }
        }

        public virtual void OnNavigating(Direction direction, CancelEventArgs e)
        {
        }

        public virtual void Activating(Direction direction)
        {
            // Raised without a null check, so the host must subscribe to CanNavigateChanged before
            // activating the page.
            CanNavigateChanged(this, ActionCommand.Return);
            CanNavigateChanged(this, ActionCommand.Exit);
            CanNavigateChanged(this, ActionCommand.Proceed);

            // Model is loaded before OnActivating so the hook can use it. DataContext is set after
            // the hook so bindings see its setup, and subscribing last keeps changes made during
            // activation out of PropertyChanged.
            InitModel();
            OnActivating(direction);
            DataContext = Model;
            OnActivated(direction);

            Model.PropertyChanged += PropertyChanged;
        }

        public virtual void OnActivating(Direction direction)
        {
        }

        public virtual void OnActivated(Direction direction)
        {
        }

        public virtual void Finishing(CancelEventArgs e)
        {
        }

        public virtual void Exiting(CancelEventArgs e)
        {
        }

        public void CanNavigationChanged(object sender, ActionCommand command)
        {
            CanNavigateChanged(sender, command);
        }

        public void NavigateDirection(object sender, Direction direction)
        {
            // Raised without a null check, so the host must have subscribed to Navigate.
            Navigate(sender, direction);
        }

        /// <summary>
        /// Always reports loading as complete, with no messages.
        /// </summary>
        public WizardPageState PreLoad(out WizardStepMessageCollection messages)
        {
                messages = new WizardStepMessageCollection();
                return WizardPageState.OnLoadComplete;
        }

        public List<NavigationInfo> GetNavigationState()
        {
                return new List<NavigationInfo>();
        }

        public virtual void Print()
        {
            // Throws unless overridden; CanPrint and ShowPrint default to false.
            throw new NotImplementedException("Print");
        }

        public virtual bool CanExit
        {
            get { return true; }
        }

        public virtual bool ShowExit
        {
            get { return true; }
        }

        public virtual bool CanFinish
        {
            get { return false; }
        }

        public virtual bool ShowFinish
        {
            get { return false; }
        }

        public virtual bool CanProceed
        {
            get { return canProceed; }
        }

        public virtual bool ShowProceed
        {
            get { return true; }
        }

        public virtual bool CanReturn
        {
            get { return true; }
        }

        public virtual bool ShowReturn
        {
            get { return true; }
        }

        public virtual bool CanPrint
        {
            get { return false; }
        }

        public virtual bool ShowPrint
        {
            get { return false; }
        }

        public virtual bool ShowStoryboard
        {
            get { return true; }
        }

        public virtual bool Hidden
        {
            get { return false; }
        }

        public virtual string DisplayName
        {
            get { return "DisplayName"; }
        }

        public virtual string DisplayDescription
        {
            get { return "DisplayDescription"; }
        }

        public virtual int HelpTopicID
        {
            get { return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.Index); }
        }

        public virtual string ModelName
        {
            get
            {
                // For a page class named FooPage this gives FooPageViewModel. InitModel keys by
                // typeof(T).Name instead.
                return GetType().Name + "ViewModel";
            }
        }

        public Window ParentContainer
        {
            get;
            set;
        }

        /// <summary>
        /// Receives the model's changes from the end of Activating until a non-cancelled
        /// Navigating.
        /// </summary>
        public virtual void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Looks up a model of any type under its type name, creating one with the wizard's model
        /// as the constructor argument when reset is true or none is stored. Model and
        /// ParentContainer must both be set already, otherwise ArgumentNullException is thrown. It
        /// returns the model without assigning Model.
        /// </summary>
        public virtual ViewModelBase InitModel(Type type, bool reset)
        {
            if (Model == null || ParentContainer == null)
            {
                throw new ArgumentNullException("Not properly initialized page [" + type.Name + "]!");
            }

            object viewModel = ((WinCCWizard)ParentContainer).Model.ViewModels.ContainsKey(type.Name) ? ((WinCCWizard)ParentContainer).Model.ViewModels[type.Name] : null;
            if (reset || viewModel == null)
            {
                    viewModel = Activator.CreateInstance(type, ((WinCCWizard)ParentContainer).Model);
                    ((WinCCWizard)ParentContainer).Model.ViewModels[type.Name] = (ViewModelBase)viewModel;
            }
            return (ViewModelBase)viewModel;
        }

        /// <summary>
        /// Same lookup for T. The first activation, or a reset, creates T with the wizard's model
        /// as the constructor argument and stores it under typeof(T).Name through the new model's
        /// ParentModel. Model is then reread from the wizard's dictionary, so it ends up as
        /// whatever that key holds.
        /// </summary>
        protected virtual void InitModel(bool reset)
        {
            string viewModelName = typeof(T).Name;
            object viewModel = ((WinCCWizard)ParentContainer).Model.ViewModels.ContainsKey(viewModelName) ? ((WinCCWizard)ParentContainer).Model.ViewModels[viewModelName] : null;
            if (reset || viewModel == null)
            {
                Model = (T)Activator.CreateInstance(typeof(T), ((WinCCWizard)ParentContainer).Model);
                Model.ParentModel.ViewModels[viewModelName] = Model;
            }
            Model = (T)((WinCCWizard)ParentContainer).Model.ViewModels[viewModelName];
        }

        public virtual void InitModel()
        {
            InitModel(false);
        }

        public bool IsChanged
        {
            get
            {
                    // Needs Model to be set, as it is after Activating.
                    return Model.IsChanged;
            }
        }
    }
}
