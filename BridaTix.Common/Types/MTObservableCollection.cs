/*
 * Extends ObservableCollection so that change events can reach WPF objects owned by another
 * thread, and so that they can be held back during bulk edits. OnCollectionChanged takes over
 * raising CollectionChanged. It walks the handlers one by one: it calls handlers on the current
 * thread directly and queues a Reset to handlers whose dispatcher belongs to another thread. A
 * suspend flag silences every notification until NotifyChanges clears it and announces a single
 * Reset. The extension class sorts such a collection in place by moving items with Remove and
 * Insert.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Threading;

namespace BridaTix.Common.Types
{
    public class MTObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// While true, OnCollectionChanged raises nothing; edits made in the meantime are announced
        /// only by the Reset that NotifyChanges sends.
        /// </summary>
        private bool suspendCollectionChangeNotification;

        public MTObservableCollection(IEnumerable<T> collection):base( collection )
        {
        }

        public MTObservableCollection(List<T> list):base( list )
        {
        }

        public MTObservableCollection()
        {
            this.suspendCollectionChangeNotification = false;
        }

        #region ObservableCollection Boilerplate

        /// <summary>
        /// Handlers subscribe to this override, and OnCollectionChanged below invokes them itself
        /// without calling the base method.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Holds the base collection's reentrancy guard for as long as the handlers run.
            using ( BlockReentrancy() )
            {
                if ( !suspendCollectionChangeNotification )
                {
                    var eh = CollectionChanged;
                    if ( eh != null )
                    {
                        Action lambda = null;
                        foreach ( NotifyCollectionChangedEventHandler nh in eh.GetInvocationList() )
                        {
                            // A handler whose target is a DispatcherObject bound to another thread
                            // is not called from here. It gets a Reset queued on its dispatcher at
                            // DataBind priority, because the indices in e may no longer match the
                            // collection by the time the queued call runs.
                            DispatcherObject dispObj = nh.Target as DispatcherObject;

                            if ( dispObj != null )
                            {
                                Dispatcher dispatcher = dispObj.Dispatcher;
                                if ( dispatcher != null && !dispatcher.CheckAccess() )
                                {
                                    lambda = () => nh( this, new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Reset ) );

                                    dispatcher.BeginInvoke( lambda, DispatcherPriority.DataBind );
                                    continue;
                                }
                            }
                            // Handlers without a dispatcher, or already on their dispatcher's
                            // thread, get the original arguments synchronously.
                            nh( this, e );
                        }
                    }
                }
            }
        }

        #endregion ObservableCollection Boilerplate

        /// <summary>
        /// Converts a none strongly typed collection into one that is
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public MTObservableCollection<object> Convert( System.Collections.IEnumerable original )
        {
            // Does not use this instance; it casts each item of original to object, so an
            // ArrayList of two strings becomes a two-item MTObservableCollection<object>.
            // Enumerable.Cast throws if original is null.
            return new MTObservableCollection<object>( original.Cast<object>() );
        }

        public void NotifyChanges()
        {
            // Clears the suspend flag first; otherwise the Reset below would be swallowed as well.
            ResumeCollectionChangeNotification();
            NotifyCollectionChangedEventArgs e = new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Reset );
            OnCollectionChanged( e );
        }

        public void ResumeCollectionChangeNotification()
        {
            this.suspendCollectionChangeNotification = false;
        }

        public void SuspendCollectionChangeNotification()
        {
            // Pair this with NotifyChanges once the batch of edits is done, since nothing else
            // announces the changes made while suspended.
            this.suspendCollectionChangeNotification = true;
        }
    }

    public static class MTObservableCollectionExtensions
    {
        /// <summary>
        /// Bubble sort: each pass moves a larger item one step right by removing the first item
        /// equal to it and reinserting it at index j. For keys [3,1,2], pass i=2 gives [1,3,2] and
        /// then [1,2,3], and later passes find nothing to move. Each move raises two notifications
        /// unless they are suspended, and a null source is ignored.
        /// </summary>
        public static void Sort<TSource, TKey>( this MTObservableCollection<TSource> source, Func<TSource, TKey> keySelector )
        {
            if ( source == null )
                return;

            var comparer = Comparer<TKey>.Default;
            for ( int i = source.Count - 1; i >= 0; --i )
                for ( int j = 1; j <= i; ++j )
                {
                    TSource o1 = source[j - 1];
                    TSource o2 = source[j];
                    if ( comparer.Compare( keySelector( o1 ), keySelector( o2 ) ) > 0 )
                    {
                        source.Remove( o1 );
                        source.Insert( j, o1 );
                    }
                }
        }

        /// <summary>
        /// Runs the same passes as Sort but moves an item when its key is smaller than the next
        /// one's, so [1,3,2] becomes [3,1,2] and then [3,2,1].
        /// </summary>
        public static void SortDescending<TSource, TKey>( this MTObservableCollection<TSource> source, Func<TSource, TKey> keySelector )
        {
            if ( source == null )
                return;

            var comparer = Comparer<TKey>.Default;
            for ( int i = source.Count - 1; i >= 0; --i )
                for ( int j = 1; j <= i; ++j )
                {
                    TSource o1 = source[j - 1];
                    TSource o2 = source[j];
                    if ( comparer.Compare( keySelector( o1 ), keySelector( o2 ) ) < 0 )
                    {
                        source.Remove( o1 );
                        source.Insert( j, o1 );
                    }
                }
        }
    }
}
