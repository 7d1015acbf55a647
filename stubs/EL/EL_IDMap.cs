// Stand-in for the maker's EL framework: EL_IDMap, a table of values looked up by their own ID.
using System.Collections.Generic;

public interface EL_IDMapValue<K>
{
	K GetID();
}

public class EL_IDMap<K, V> where V : EL_IDMapValue<K>
{
	Dictionary<K, V> mMap = new Dictionary<K, V>();

	public EL_IDMap( IEnumerable<V> iList ) : this( iList, false, default( K ) ) { }

	// iInvalidID: the ID that means "none"; values carrying it are left out.
	public EL_IDMap( IEnumerable<V> iList, K iInvalidID ) : this( iList, true, iInvalidID ) { }

	EL_IDMap( IEnumerable<V> iList, bool iHasInvalid, K iInvalidID )
	{
		if( iList == null ) { return; }
		foreach( V v in iList ) {
			if( v == null ) { continue; }
			K id = v.GetID();
			if( id == null || ( iHasInvalid && EqualityComparer<K>.Default.Equals( id, iInvalidID ) ) ) { continue; }
			mMap[id] = v;
		}
	}

	public bool ContainsKey( K iID ) { return iID != null && mMap.ContainsKey( iID ); }

	public V Get( K iID )
	{
		V v;
		return iID != null && mMap.TryGetValue( iID, out v ) ? v : default( V );
	}

	public V this[K iID] { get { return Get( iID ); } }

	public Dictionary<K, V>.KeyCollection Keys { get { return mMap.Keys; } }

	public Dictionary<K, V>.ValueCollection Values { get { return mMap.Values; } }
}
