/*
 * Keeps a TreeListView's top visible row and the TopRow property in step, in both directions.
 * Setting TopRow looks up the node whose content is that object, passes it to
 * ExpandAddedNode.ExpandAll and then scrolls so that node's visible index becomes TopRowIndex. A
 * value-changed watch on TopRowIndex works the other way, writing the content of the node now at
 * the top back into TopRow. The watch is added in OnAttached and removed in OnDetaching.
 */
using System;
using System.ComponentModel;
using TallaRen.Vesta.Configurator.Annotations;
using DevExpress.Data.TreeList;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;

namespace TallaRen.Vesta.Configurator.Services.Behaviors
{
    internal sealed class TopRowAttachedBehavior : Behavior<TreeListView>
    {
        public static readonly System.Windows.DependencyProperty TopRowProperty = System.Windows.DependencyProperty.Register(
            name: nameof(TopRow),
            propertyType: typeof(object),
            ownerType: typeof(TopRowAttachedBehavior),
            typeMetadata: new System.Windows.PropertyMetadata(
                null,
                (d, e) => ((TopRowAttachedBehavior)d).OnTopRowChanged(e.NewValue)));

        /// <summary>
        /// A single static descriptor is shared by every instance, and AddValueChanged lets it
        /// watch TopRowIndex, a dependency property with no change event of its own.
        /// </summary>
        private static DependencyPropertyDescriptor TopRowIndexPropertyDescriptor { get; }
            = DependencyPropertyDescriptor.FromProperty(DataViewBase.TopRowIndexProperty, typeof(TreeListView));

        /// <summary>
        /// The delegate is kept so that RemoveValueChanged gets the same instance AddValueChanged
        /// got; a new lambda would not match and would stay subscribed.
        /// </summary>
        private EventHandler TopRowIndexChangedEventHandler { get; }

        public object TopRow
        {
            get { return GetValue(TopRowProperty); }
            set { SetValue(TopRowProperty, value); }
        }

        public TreeListView View => AssociatedObject;

        public TopRowAttachedBehavior()
        {
            TopRowIndexChangedEventHandler = (_, _) => OnTopRowIndexChanged();
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            SubscribeToEvents();
        }

        protected override void OnDetaching()
        {
            UnsubscribeFromEvents();
            base.OnDetaching();
        }

        private void SubscribeToEvents()
        {
            TopRowIndexPropertyDescriptor.AddValueChanged(View, TopRowIndexChangedEventHandler);
        }

        private void UnsubscribeFromEvents()
        {
            TopRowIndexPropertyDescriptor.RemoveValueChanged(View, TopRowIndexChangedEventHandler);
        }

        private void OnTopRowChanged([CanBeNull] object newValue)
        {
            // A null TopRow is ignored, so clearing the bound value leaves the scroll position
            // unchanged.
            if (newValue == null)
            {
                return;
            }

            TreeListNode node = View.GetNodeByContent(newValue);
            // An object that is not content of any node also leaves the position unchanged.
            if (node == null)
            {
                return;
            }

            // The visible index is read only after ExpandAll, so it reflects the tree as that call
            // leaves it.
            ExpandAddedNode.ExpandAll(node);
            View.TopRowIndex = View.GetNodeVisibleIndex(node);
        }

        private void OnTopRowIndexChanged()
        {
            TreeListNode node = View.GetNodeByVisibleIndex(View.TopRowIndex);
            // If no node is at TopRowIndex, node is null and TopRow becomes null.
            SetValue(TopRowProperty, node?.Content);
        }
    }
}
