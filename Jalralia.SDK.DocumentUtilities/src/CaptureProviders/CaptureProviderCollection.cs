/*
 * Keeps a list of capture providers guarded by a lock, and lets a provider be found by name. Most
 * members take the same lock around the wrapped list, which is a List created in the constructor.
 * Providers stay in insertion order, and duplicates are allowed.
 */
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;
using System.Collections;
using System.Collections.Generic;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureProviders
{
    public class CaptureProviderCollection<
            TSource, TSettings, TSourceCollection, TPage, TResult
            > : ICaptureProviderCollection<TSource, TSettings, TSourceCollection, TPage, TResult>
            where TSource : ICaptureSource<TSettings, TPage, TResult>
            where TSettings : ICaptureSourceSettings
            where TSourceCollection : ICaptureSourceCollection<TSource, TSettings, TPage, TResult>
            where TPage : ICapturePage
            where TResult : ICaptureSourceResult
    {
        #region ICaptureProviderCollection<TSource, TSettings, TSourceCollection, TPage, TResult>
        public CaptureProviderCollection()
        {
            m_captureProviders = new List<ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult>>();
        }
        /// <summary>
        /// Scans the list in order and returns the first provider whose Name compares equal under
        /// string.CompareTo, which is culture-sensitive. If two providers share a name, the one
        /// added earlier wins. No match throws KeyNotFoundException instead of returning null.
        /// </summary>
        public ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult> this[string name]
        {
            get
            {
                lock (m_providerLock) {

                    foreach (var provider in m_captureProviders)
                    {
                        if (provider.Name.CompareTo(name) == 0)
                        {
                            return provider;
                        }
                    }

                    throw new KeyNotFoundException("The specified provider cannot be found.");
                }
            }
        }
        #endregion

        #region ICollection<ICaptureProvider<TSource, TSettings, TSourceCollection,TPage,TResult>>
        /// <summary>
        /// Appends with no duplicate or name check, so two providers may share a name and both stay
        /// in the list.
        /// </summary>
        public void Add(ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult> item)
        {
            lock (m_providerLock)
            {
                m_captureProviders.Add(item);
            }
        }

        public void Clear()
        {
            lock (m_providerLock)
            {
                m_captureProviders.Clear();
            }
        }

        /// <summary>
        /// Uses the list's default equality, so unless the provider type overrides Equals this is a
        /// reference match.
        /// </summary>
        public bool Contains(ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult> item)
        {
            lock (m_providerLock)
            {
                return m_captureProviders.Contains(item);
            }
        }

        /// <summary>
        /// List.CopyTo throws if array is null, if arrayIndex is negative, or if the space after
        /// arrayIndex is smaller than Count.
        /// </summary>
        public void CopyTo(ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult>[] array, int arrayIndex)
        {
            lock (m_providerLock)
            {
                m_captureProviders.CopyTo(array, arrayIndex);
            }
        }

        public int Count
        {
            get
            {
                lock (m_providerLock)
                {
                    return m_captureProviders.Count;
                }
            }
        }

        public bool IsReadOnly
        {
            // Always false, since the wrapped list is a List.
            get { return m_captureProviders.IsReadOnly; }
        }

        /// <summary>
        /// Removes only the first matching entry, and returns false when none matches.
        /// </summary>
        public bool Remove(ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult> item)
        {
            lock (m_providerLock)
            {
                return m_captureProviders.Remove(item);
            }
        }

        /// <summary>
        /// Returns the List's enumerator, which throws if the list is changed while it is being
        /// iterated.
        /// </summary>
        public IEnumerator<ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult>> GetEnumerator()
        {
            lock (m_providerLock)
            {
                return m_captureProviders.GetEnumerator();
            }
        }

        #endregion

        #region IEnumerable
        IEnumerator IEnumerable.GetEnumerator()
        {
            lock (m_providerLock)
            {
                return m_captureProviders.GetEnumerator();
            }
        }
        #endregion

        #region Private Members
        private ICollection<ICaptureProvider<TSource, TSettings, TSourceCollection, TPage, TResult>> m_captureProviders;
        /// <summary>
        /// Static, so every collection with the same type arguments shares this lock.
        /// </summary>
        private static readonly object m_providerLock = new object();
        #endregion
    }
}
