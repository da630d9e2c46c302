using System;
using System.Collections;
using System.Collections.Generic;
using Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource.Settings;

namespace Jalralia.SDK.DocumentUtilities.nCapture.CaptureSource {
	/// <summary>
	/// Represents the capture source collection.
	/// </summary>
	public class CaptureSourceCollection<TSource, TSettings, TPage, TResult> : ICaptureSourceCollection<TSource, TSettings, TPage, TResult> where TSource : ICaptureSource<TSettings, TPage, TResult> where TSettings : ICaptureSourceSettings where TPage : ICapturePage where TResult : ICaptureSourceResult {
		/// <summary>
		/// The lock is static, so every instance of one closed generic type shares it, and locking
		/// on one collection blocks the others of that type.
		/// </summary>
		protected static readonly object m_sourceLock = new object();
		/// <summary>
		/// List of capture sources.
		/// </summary>
		private ICollection<TSource> m_captureSources;
		/// <summary>
		/// Function used to match a capture source when using get item by name.
		/// </summary>
		private Func<string /* name */, string /* source name */, bool> m_matchPred;

		/// <summary>
		/// Capture source collection constructor.
		/// </summary>
		/// <param name="matchPred">Match predicate called by [name] to match a capture source</param>
		public CaptureSourceCollection( Func<string /* name */, string /* source name */, bool> matchPred ) : this() {
			this.m_matchPred = matchPred;
		}

		/// <summary>
		/// Capture source collection constructor.
		/// </summary>
		public CaptureSourceCollection() {
			this.m_matchPred = null;
			this.m_captureSources = new List<TSource>();
		}

		/// <summary>
		/// The lock only covers handing out the reference; a caller that enumerates or changes the
		/// returned list takes m_sourceLock around it.
		/// </summary>
		internal ICollection<TSource> InternalList {
			get {
				lock ( m_sourceLock ) {
					return this.m_captureSources;
				}
			}
		}

		/// <summary>
		/// Get a capture source by name.
		/// </summary>
		/// <param name="name">Capture source name</param>
		/// <returns>Capture source object or null if not found</returns>
		public TSource this[string name] {
			get {
				// A null name throws a NullReferenceException here, before the empty check; a name
				// of only whitespace throws an ArgumentException.
				if ( String.Empty == name.Trim() ) {
					throw new ArgumentException( "The capture source name cannot be empty.", "name" );
				}

				lock ( m_sourceLock ) {
					// With a predicate the first source it accepts wins; without one the match is
					// an exact, case-sensitive ordinal-style string comparison.
					if ( null != this.m_matchPred ) {
						var enumerator = this.m_captureSources.GetEnumerator();
						while ( enumerator.MoveNext() ) {
							if ( this.m_matchPred( name, enumerator.Current.Name ) ) {
								return enumerator.Current;
							}
						}
					} else {
						var enumerator = this.m_captureSources.GetEnumerator();
						while ( enumerator.MoveNext() ) {
							if ( enumerator.Current.Name.CompareTo( name ) == 0 ) {
								return enumerator.Current;
							}
						}
					}

					// Returns null when nothing matches, since the source types used here are
					// interfaces.
					return default(TSource);
				}
			}
		}

		/// <summary>
		/// Add a capture source.
		/// </summary>
		/// <param name="item">Capture source to add</param>
		public void Add( TSource item ) {
			lock ( m_sourceLock ) {
				this.m_captureSources.Add( item );
			}
		}

		/// <summary>
		/// Remove all capture sources.
		/// </summary>
		public void Clear() {
			lock ( m_sourceLock ) {
				this.m_captureSources.Clear();
			}
		}

		/// <summary>
		/// Check for a capture source object.
		/// </summary>
		/// <param name="item">Capture source to check for</param>
		/// <returns>True if capture source object found, otherwise false</returns>
		public bool Contains( TSource item ) {
			lock ( m_sourceLock ) {
				return this.m_captureSources.Contains( item );
			}
		}

		/// <summary>
		/// Copy capture sources to an array.
		/// </summary>
		/// <param name="array">Capture source array to add to</param>
		/// <param name="arrayIndex">Capture source array index to start at</param>
		public void CopyTo( TSource[] array, int arrayIndex ) {
			lock ( m_sourceLock ) {
				this.m_captureSources.CopyTo( array, arrayIndex );
			}
		}

		/// <summary>
		/// Get the number of capture sources in the collection.
		/// </summary>
		public int Count {
			get {
				lock ( m_sourceLock ) {
					return this.m_captureSources.Count;
				}
			}
		}

		/// <summary>
		/// Get the capture source collection access.
		/// </summary>
		public bool IsReadOnly {
			get {
				// Read without the lock, unlike the other members.
				return this.m_captureSources.IsReadOnly;
			}
		}

		/// <summary>
		/// Remove a capture source from the collection.
		/// </summary>
		/// <param name="item">Capture source to remove</param>
		/// <returns>True on success, otherwise false</returns>
		public bool Remove( TSource item ) {
			lock ( m_sourceLock ) {
				return this.m_captureSources.Remove( item );
			}
		}

		/// <summary>
		/// Get the capture source collection enumerator.
		/// </summary>
		/// <returns>Capture source collection enumerator</returns>
		public IEnumerator<TSource> GetEnumerator() {
			lock ( m_sourceLock ) {
				// Only fetching the enumerator is locked; walking it happens after the lock is
				// released, so a concurrent Add or Remove can break that walk.
				return this.m_captureSources.GetEnumerator();
			}
		}

		/// <summary>
		/// Get the capture source collection enumerator.
		/// </summary>
		/// <returns>Capture source collection enumerator</returns>
		IEnumerator IEnumerable.GetEnumerator() {
			lock ( m_sourceLock ) {
				return this.m_captureSources.GetEnumerator();
			}
		}
	}
}
