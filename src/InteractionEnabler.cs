using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Collage
{
    /// <summary>
    /// This is the base class that can be populated by DockPanels including toolbars
    /// and widgets.  As such, it encapsulates PageViewer, in addition to dynamic commands 
    /// regarding the PageViewer.
    /// </summary>
    public class InteractionEnabler : UserControl
    {
        /// <summary>
        /// This is a container for PageViewerProperty, complying with the general WPF property conventions.
        /// </summary>
        public static readonly DependencyProperty PageViewerProperty = DependencyProperty.Register("PageViewer", typeof(PageViewer), typeof(InteractionEnabler), new PropertyMetadata(new PropertyChangedCallback(OnPageViewerChanged)));


        /// <summary>
        /// This is storage for the generic whether the instance is active.
        /// </summary>
        private bool isActive;

        /// <summary>
        /// This is the public accessor for isActive, which is accompanied by a protected mutator.
        /// </summary>
        public virtual bool IsActive
        {
            get { return this.isActive; }
            protected set { this.isActive = value; }
        }

        /// <summary>
        /// This is the public accessor for the PageViewerProperty.
        /// </summary>
        public PageViewer PageViewer
        {
            get { return (PageViewer)GetValue(PageViewerProperty); }
            set { SetValue(PageViewerProperty, value); }
        }

        /// <summary>
        /// OnPageViewerChanged responds to the ambient PageViewerProperty changes.  This will occur any time
        /// when a PageViewer is loaded into a Workspace, since none are loaded by default.
        /// </summary>
        /// <param name="d">The object originating in the change.</param>
        /// <param name="e">The event data prepared by the underlying DependencyObject.</param>
        private static void OnPageViewerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // This is required to meet protected method restrictions.
            InteractionEnabler interactionEnabler = d as InteractionEnabler;
            // The static callback cannot call the protected instance method on d directly, so it
            // casts and forwards.
            if (interactionEnabler != null)
            {
                interactionEnabler.OnPageViewerChanged(e);
            }
        }

        /// <summary>
        /// OnPageViewerChanged responds to the ambient PageViewerProperty changes.  This will occur any time
        /// when a PageViewer is loaded into a Workspace, since none are loaded by default.
        /// </summary>
        /// <param name="e">The event data prepared by the underlying DependencyObject.</param>
        protected virtual void OnPageViewerChanged(DependencyPropertyChangedEventArgs e)
        {
            // Keeps each enabler in exactly one viewer's InteractionEnablers list, the one it
            // currently points to.
            if (e.OldValue != null)
                ((PageViewer)e.OldValue).InteractionEnablers.Remove(this);
            if (e.NewValue != null)
                ((PageViewer)e.NewValue).InteractionEnablers.Add(this);
        }

        /// <summary>
        /// This is a convenience method for accessing the DisplayedPageComposite from the associated PageViewer.
        /// </summary>
        public PageComposite DisplayedPageComposite
        {
            get
            {
                return (this.PageViewer != null) ? this.PageViewer.DisplayedPageComposite : null;
            }
        }

        /// <summary>
        /// This is a convenience method for accessing the SelectedPageElement from the associated 
        /// PageViewer.DisplayedPageComposite.
        /// </summary>
        public PageElement SelectedPageElement
        {
            get
            {
                return (DisplayedPageComposite != null) ? DisplayedPageComposite.SelectedPageElement : null;
            }
        }


        /// <summary>
        /// This is the default constructor for InteractionEnabler.  It is intended to be inherited.
        /// 
        /// </summary>
        public InteractionEnabler()
            : this(null)
        {

        }

        /// <summary>
        /// Constructor that creates an InteractionEnabler associated with a PageViewer.
        /// </summary>
        /// <param name="pageViewer">The associated page viewer to enable interaction with.</param>
        public InteractionEnabler(PageViewer pageViewer)
        {
            this.PageViewer = pageViewer;
            this.IsActive = false;
            // Converters are added in code so they are available to the XAML of every derived
            // enabler.
            this.Resources.Add("FormattingConverter", new FormattingConverter());
            this.Resources.Add("TypeConverter", new TypeConverter());
            this.Resources.Add("ModeSpacingConverter", new ModeSpacingConverter());
            this.Resources.Add("MillisecondsConverter", new MillisecondsConverter());
        }

        /// <summary>
        /// This is a public method that provides external access to the ActivateInteraction method with the
        /// shouldActivatePageComposite flag set to its default value, which is true.
        /// </summary>
        public virtual void ActivateInteraction()
        {
            ActivateInteraction(true);
        }

        /// <summary>
        /// This is a protected method that activates interaction, providing an intermediate option for 
        /// activating the PageComposite directly.
        /// </summary>
        /// <param name="shouldActivatePageComposite">This flag specifies whether the inheriting InteractionEnabler
        /// must be directly activated through a call to the inheritable ActivatePageComposite method.</param>
        protected void ActivateInteraction(bool shouldActivatePageComposite)
        {
            // The page-change handler is attached even when the current page is not activated now,
            // so later page changes are still followed.
            this.PageViewer.DisplayedPageCompositeChanged += this.PageViewer_DisplayedPageCompositeChanged;
            // Only a loaded page is activated here; an unloaded one is activated through its
            // PageLoaded event.
            if (shouldActivatePageComposite && DisplayedPageComposite != null && DisplayedPageComposite.IsLoaded)
                ActivatePageComposite(DisplayedPageComposite);
            // IsActive is set last, so handlers that check it ignore events raised during
            // activation.
            this.IsActive = true;
        }

        /// <summary>
        /// This is a public method that provides external access to the DeactivateInteraction method with the 
        /// shouldDeactivatePageComposite flag set to its default value, which is true.
        /// </summary>
        public virtual void DeactivateInteraction()
        {
            DeactivateInteraction(true);
        }

        /// <summary>
        /// This is a protected method that deactivates interaction, providing an intermediate option for
        /// deactivating the PageComposite directly.
        /// </summary>
        /// <param name="shouldDeactivatePageComposite">This flag specifies whether the inheriting
        /// InteractionEnabler must be directly deactivated through a call to the inheritable
        /// DeactivatePageComposite method.</param>
        protected void DeactivateInteraction(bool shouldDeactivatePageComposite)
        {
            // Mirrors ActivateInteraction; calling it without a previous activation only removes
            // nothing.
            this.PageViewer.DisplayedPageCompositeChanged -= this.PageViewer_DisplayedPageCompositeChanged;
            if (shouldDeactivatePageComposite && DisplayedPageComposite != null && DisplayedPageComposite.IsLoaded)
                DeactivatePageComposite(DisplayedPageComposite);
            this.IsActive = false;
        }


        /// <summary>
        /// This method is inheritable and enables custom override of the ActivatePageComposite
        /// event tied to the DisplayedPageComposite.
        /// </summary>
        /// <param name="pageComposite">The newly loaded DisplayedPageComposite.</param>
        protected virtual void ActivatePageComposite(PageComposite pageComposite)
        {

        }

        /// <summary>
        /// This method is inheritable and enables custom override of the DeactivatePageComposite
        /// event tied to the DisplayedPageComposite.
        /// </summary>
        /// <param name="pageComposite">The newly unloaded DisplayedPageComposite.</param>
        protected virtual void DeactivatePageComposite(PageComposite pageComposite)
        {

        }

        /// <summary>
        /// This method is inheritable and enables custom override of the ActivateLoadedPageComposite
        /// event tied to the recently loaded DisplayedPageComposite.
        /// </summary>
        /// <param name="pageComposite">The newly loaded previously DisplayedPageComposite.</param>
        protected virtual void ActivateLoadedPageComposite(PageComposite pageComposite)
        {
            // Calls the two-argument overload, not itself, because the bool argument selects it.
            ActivateLoadedPageComposite(pageComposite, true);
        }

        /// <summary>
        /// This method is inheritable and enables custom override of the ActivateLoadedPageComposite
        /// event tied to the recently loaded DisplayedPageComposite, controllable with a flag to explicitly
        /// activate the PageElement.
        /// </summary>
        /// <param name="pageComposite">The newly loaded previously DisplayedPageComposite.</param>
        protected void ActivateLoadedPageComposite(PageComposite pageComposite, bool shouldActivatePageElement)
        {
            // accessor for SelectedPageElement.
            pageComposite.SelectedPageElementChanged += this.PageComposite_SelectedPageElementChanged;
            // The selection handler is attached before activating the current selection, so later
            // selection changes are followed too.
            if (shouldActivatePageElement && pageComposite.SelectedPageElement != null)
                ActivatePageElement(pageComposite.SelectedPageElement);
        }

        /// <summary>
        /// This method is inheritable and enables custom override of the DeactivateLoadedPageComposite
        /// event tied to the newly unloaded DisplayedPageComposite.
        /// </summary>
        /// <param name="pageComposite">The newly unloaded previously DisplayedPageComposite.</param>
        protected virtual void DeactivateLoadedPageComposite(PageComposite pageComposite)
        {
            DeactivateLoadedPageComposite(pageComposite, true);
        }

        /// <summary>
        /// This method is inheritable and enables custom override of the DeactivateLoadedPageComposite
        /// event tied to the newly unloaded DisplayedPageComposite, controllable with a flag to explicitly
        /// deactivate the PageElement.
        /// </summary>
        /// <param name="pageComposite">The newly unloaded previously DisplayedPageComposite.</param>
        protected void DeactivateLoadedPageComposite(PageComposite pageComposite, bool shouldDeactivatePageElement)
        {
            // accessor for SelectedPageElement.
            pageComposite.SelectedPageElementChanged -= this.PageComposite_SelectedPageElementChanged;
            // The handler is removed first, so deactivating the selected element raises no further
            // selection events here.
            if (shouldDeactivatePageElement && pageComposite.SelectedPageElement != null)
                DeactivatePageElement(pageComposite.SelectedPageElement);
        }

        /// <summary>
        /// This method is inheritable and enables custom override of the ActivatePageElement
        /// event tied to the recently loaded DisplayedPageElement.
        /// </summary>
        /// <param name="pageElement">The newly selected current SelectedPageElement.</param>
        protected virtual void ActivatePageElement(PageElement pageElement)
        {

        }


        /// <summary>
        /// This method is inheritable and enables custom override of the DeactivatePageElement
        /// event tied to the newly unloaded DisplayedPageElement.
        /// </summary>
        /// <param name="pageElement">The newly deselected old SelectedPageElement.</param>
        protected virtual void DeactivatePageElement(PageElement pageElement)
        {
            // A deselected text box stops taking focus and shows the move cursor and its context
            // menu, so it is dragged as a whole rather than edited.
            if (pageElement is TextBoxPageElement)
            {
                TextBoxPageElement span = (TextBoxPageElement)pageElement;
                span.textBox.Focusable = false;
                span.textBox.Cursor = Cursors.SizeAll;
                span.textBox.ContextMenu.Visibility = Visibility.Visible;
            }
            
        }
        /// <summary>
        /// This is an event handler that responds to changes in the DisplayedPageComposite, which unloads
        /// the previous page composite, and loads the new one.
        /// </summary>
        /// <param name="sender">The object invoking the event.</param>
        /// <param name="e">The PageCompositeChangedEventArgs containing the new and old PageComposite loaded.</param>
        private void PageViewer_DisplayedPageCompositeChanged(object sender, PageCompositeChangedEventArgs e)
        {
            // Inactive enablers ignore page changes; for CanvasInteractionEnabler this also means
            // the associated mode must be current.
            if (this.IsActive)
            {
                // The old page is deactivated before the new one is activated, so handlers are
                // never attached to both at once.
                OnDeactivatePageComposite(e.OldValue);
                OnActivatePageComposite(e.NewValue);
            }
        }

        /// <summary>
        /// This is an event handler that responds to the completion of a PageComposite's loading.
        /// The PageLoaded event notifier is handled within the PageComposite and its sub-objects.
        /// </summary>
        /// <param name="sender">The object invoking the event.</param>
        /// <param name="e">The PageLoadedEventArgs that contains the newly loaded PageComposite.</param>
        private void PageComposite_PageLoaded(object sender, PageLoadedEventArgs e)
        {
            // A page that finishes loading later gets its loaded-page activation here instead of
            // in OnActivatePageComposite.
            if (this.IsActive)
            {
                ActivateLoadedPageComposite(e.LoadedPageComposite);
            }
        }

        /// <summary>
        /// This is an event handler that responds to the completion of a PageComposite's unloading.
        /// The PageUnloaded event notifier is handled within the PageComposite and its sub-objects.
        /// </summary>
        /// <param name="sender">The object invoking the event.</param>
        /// <param name="e">The PageUnloadedEventArgs that contains the newly unloaded PageComposite.</param>
        private void PageComposite_PageUnloaded(object sender, PageUnloadedEventArgs e)
        {
            if (this.IsActive)
            {
                DeactivateLoadedPageComposite(e.UnloadedPageComposite);
            }
        }

        /// <summary>
        /// This is an event handler that responds to changes in the SelectedPageElement, deactivating the old
        /// one, and activating the new one.
        /// </summary>
        /// <param name="sender">The object invoking the event.</param>
        /// <param name="e">The PageElementChangedEventArgs containing the new and old PageElement
        /// selected.</param>
        private void PageComposite_SelectedPageElementChanged(object sender, PageElementChangedEventArgs e)
        {
            if (this.IsActive)
            {
                // The old element is deactivated before the new one is activated; a null on either
                // side is skipped.
                if (e.OldValue != null)
                {
                    DeactivatePageElement(e.OldValue);
                }
                if (e.NewValue != null)
                {
                    ActivatePageElement(e.NewValue);
                }
            }
        }

        /// <summary>
        /// This is a method that is called at both the initial launch, and upon change of PageComposite, thus 
        /// activating a PageComposite, including its SelectedPageElement, if one exists.
        /// </summary>
        /// <param name="pageComposite">The PageComposite to activate.</param>
        protected void OnActivatePageComposite(PageComposite pageComposite)
        {
            if (pageComposite != null)
            {
                ActivatePageComposite(pageComposite);

                // The loaded part runs now only if the page is already loaded; otherwise the
                // PageLoaded subscription below covers it.
                if (pageComposite.IsLoaded)
                {
                    ActivateLoadedPageComposite(pageComposite);
                }
                // This is used to subscribe to events that notify when the PageComposite is actually
                // loaded, which must be done, since some properties such as PageMatrix.Value is not loaded 
                // without use of events.
                pageComposite.PageLoaded += this.PageComposite_PageLoaded;
                pageComposite.PageUnloaded += this.PageComposite_PageUnloaded;
            }
        }

        /// <summary>
        /// This is a method that is called at both the initial launch, and upon change of PageComposite, thus 
        /// deactivating a PageComposite, including its SelectedPageElement, if one exists.
        /// </summary>
        /// <param name="pageComposite">The PageComposite to deactivate.</param>
        protected void OnDeactivatePageComposite(PageComposite pageComposite)
        {
            if (pageComposite != null)
            {
                // Loaded-page teardown runs first, the reverse of activation, before the general
                // page deactivation and unsubscription.
                if (pageComposite.IsLoaded)
                {
                    DeactivateLoadedPageComposite(pageComposite);
                }
                DeactivatePageComposite(pageComposite);
                pageComposite.PageLoaded -= this.PageComposite_PageLoaded;
                pageComposite.PageUnloaded -= this.PageComposite_PageUnloaded;
            }
        }
    }

    /// <summary>
    /// Canvas enablers are tied to one ModeSelector mode; they are hidden and ignore page events
    /// unless that mode is current.
    /// </summary>
    public class CanvasInteractionEnabler : InteractionEnabler
    {
        /// <summary>
        /// This property specifies which CanvasInteractionMode the inheriting CanvasInteractionEnabler should
        /// be associated with.
        /// </summary>
        public virtual CanvasInteractionMode AssociatedMode { get { return CanvasInteractionMode.RectangleSelection; } }

        /// <summary>
        /// This property indicates whether the associated mode is currently active.
        /// </summary>
        public virtual bool IsAssociatedModeActive { get { return this.PageViewer.ModeSelector.CurrentMode == AssociatedMode; } }

        /// <summary>
        /// This modified property indicates whether the CanvasInteractionEnabler is actually activated, which 
        /// in this case relies upon the base (InteractionEnabler.isActive) and the current PageViewer mode.
        /// </summary>
        public override bool IsActive {
            // Combines the base flag with the mode check, so base handlers act only while both
            // hold.
            get { return base.IsActive && this.IsAssociatedModeActive; }
        }

        /// <summary>
        /// This is a convenience method that facilitates subclassed load of an icon to implement the 
        /// IconImage property.
        /// </summary>
        public virtual string IconImageFileName { get { return null; } }

        /// <summary>
        /// This property represents the icon associated with the current CanvasInteractionEnabler.
        /// </summary>
        public virtual BitmapSource IconImage { get { return ImageResources.GetImage(IconImageFileName); } }

        /// <summary>
        /// This is the default constructor for the CanvasInteractionEnabler.  It is intended to 
        /// be inherited.
        /// </summary>
        public CanvasInteractionEnabler() : this(null) { }

        /// <summary>
        /// This is an overloaded constructor for the CanvasInteractionEnabler.  It is intended to 
        /// be inherited.
        /// </summary>
        /// <param name="pageViewer">The associated display ecorsystem.  Note: CanvasInteractionEnabler 
        /// presumes it to be a PageViewer object.</param>
        public CanvasInteractionEnabler(PageViewer pageViewer)
            : base(pageViewer)
        {
            // Hidden until its mode becomes current.
            this.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Passes false because the page is activated only when the associated mode begins, not
        /// when the viewer loads.
        /// </summary>
        public override void ActivateInteraction()
        {
            ActivateInteraction(false);
            // The ModeChanged handler is attached after the base activation; removal works with a
            // new delegate because delegates to the same method and target compare equal.
            this.PageViewer.ModeSelector.ModeChanged += new EventHandler<ModeChangedEventArgs>(ModeSelector_ModeChanged);
            // A mode that is current when the enabler comes back starts again, as
            // DeactivateInteraction stopped it.
            if (this.IsAssociatedModeActive)
                ActivateCanvasInteraction();
        }
        public override void DeactivateInteraction()
        {
            // The current mode's page is deactivated and the enabler hidden, as a mode change
            // would, so no page keeps this enabler's handlers while it is inactive.
            if (this.IsAssociatedModeActive)
                DeactivateCanvasInteraction();
            DeactivateInteraction(false);
            this.PageViewer.ModeSelector.ModeChanged -= new EventHandler<ModeChangedEventArgs>(ModeSelector_ModeChanged);
        }
        /// <summary>
        /// This event handler handles the changes in the mode of the PageViewer, facilitating activation and 
        /// deactivation of the CanvasInteractionEnabler based on the mode it is associated with.
        /// </summary>
        /// <param name="sender">The object invoking the event.</param>
        /// <param name="e">The ModeSelector.ModeChangedEventArgs which thereby contains which mode was 
        /// replaced by which.</param>
        private void ModeSelector_ModeChanged(object sender, ModeChangedEventArgs e)
        {
            // Deactivation of the old mode runs before activation of the new one; if both are the
            // same mode, both run.
            if (this.AssociatedMode == e.OldValue)
            {
                DeactivateCanvasInteraction();
            }
            if (this.AssociatedMode == e.NewValue)
            {
                ActivateCanvasInteraction();
            }
        }


        /// <summary>
        /// This class can be inherited, which specfies that when the associated mode is activated, this method
        /// should be used in conjunction with the inherited ActivateInteraction.  This is easier to work with 
        /// than ActivatePageElement(), and leveraging that for this purpose, which is the recommended 
        /// alternative approach.
        /// </summary>
        protected virtual void ActivateCanvasInteraction()
        {
            this.Visibility = Visibility.Visible;
            // Activating the page when the mode starts replaces the page activation skipped in
            // ActivateInteraction.
            OnActivatePageComposite(DisplayedPageComposite);
        }


        /// <summary>
        /// This class can be inherited, which specfies that when the associated mode is deactivated, this method 
        /// should be used in conjunction with the inherited DeactivateInteraction.  This is easier to work with 
        /// than DeactivatePageElement(), and leveraging that for this purpose, which is the recommended 
        /// alternative approach.
        /// </summary>
        protected virtual void DeactivateCanvasInteraction()
        {
            this.Visibility = Visibility.Hidden;
            // Deactivates the current page, so this enabler holds no page subscriptions while its
            // mode is not current.
            OnDeactivatePageComposite(DisplayedPageComposite);
        }
    }

}
