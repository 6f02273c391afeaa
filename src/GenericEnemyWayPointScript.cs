/*
 * Holds an ordered array of waypoint layer transforms and answers how an enemy moves through them:
 * which layer is the default, which layer follows a given one, and whether a layer is the last.
 * Layers are matched by tag rather than by reference. Waypoint index and transform lookups inside
 * a layer are handed to that layer's WayPointLayerControllerScript.
 */
using UnityEngine;

public class GenericEnemyWayPointScript : MonoBehaviour {

   private bool debug = false;
   /// <summary>
   /// Index into wpLayerArr returned by GetDefaultWpLayerTxf; it must lie within the array's
   /// bounds.
   /// </summary>
   public int DEFAULT_LAYER_INDEX = 1; // 1 for regular guard / 0 for guard L3
	
   public Transform[]  wpLayerArr;
	
	
	// Use this for initialization
	void  Start ()
	{
	
	}
	
	// Update is called once per frame
	void  Update ()
	{
	
	}
	
	
		public Transform  GetDefaultWpLayerTxf()
		{
			return wpLayerArr[DEFAULT_LAYER_INDEX];
		}
	
	
		/// <summary>
		/// cLayer must carry WayPointLayerControllerScript; the index comes entirely from that
		/// component.
		/// </summary>
		public int  GetWayPointIndex(Transform cLayer)
		{
			WayPointLayerControllerScript wpLayerScript;
			
			wpLayerScript = (WayPointLayerControllerScript) cLayer.GetComponent(typeof(WayPointLayerControllerScript));
			
			return  wpLayerScript.GetWayPointIndex();
		}
		
		public Transform GetwayPointTransform(Transform layer, int index)
		{
			//Walk thru selected layer to fetch waypoint transform walk_01
			WayPointLayerControllerScript  wpLayerScript =(WayPointLayerControllerScript )layer.GetComponent(typeof(WayPointLayerControllerScript) );
			  
			return  wpLayerScript.GetTransform(index);
			
		}
		
		
		/// <summary>
		/// Compares every layer except the last by tag and returns the layer after a match. With
		/// layers tagged A, B, C and input B, the match at index 1 returns C. If several layers
		/// share the tag, later matches overwrite the result, and an input matching only the last
		/// layer, or none, gives null.
		/// </summary>
		public Transform GetNextWpLayerTxf(Transform layerTxf)
		{
		   if(debug) Debug.Log("GetNextWpLayerTxf..: From->"+layerTxf.tag);
			
			int startIndx;
			Transform returnWpLayer = null;
			
			  for(startIndx=0; startIndx< (wpLayerArr.Length -1);startIndx++)
			  {
				  if( (layerTxf.tag == wpLayerArr[startIndx].tag) )
				  {
					  startIndx++;
					   returnWpLayer = wpLayerArr[startIndx];
					   if(debug)   Debug.Log("GetNextWpLayerTxf..From:"+layerTxf.tag+" to "+returnWpLayer.tag); 
				      }
				 
			  }

			   return returnWpLayer;
			
		}

	
	
		/// <summary>
		/// Any layer whose tag equals the last element's tag counts as final; an empty array throws
		/// on the index -1.
		/// </summary>
		public bool IfFinalLayer(Transform layerTxf)
		{
			if(layerTxf.tag == wpLayerArr[wpLayerArr.Length -1].tag)
			{
				return true;
			}
			return false;
		}
	
}
