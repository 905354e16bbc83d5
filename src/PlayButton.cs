/*
 * Play button drawn by a mesh whose edge vertices are moved to fit the label width. setLabel sets
 * the text and calls refresh. refresh measures the label, limits the width to 560 and shrinks the
 * label if needed. The width setter then moves the vertices and resizes the collider. Start must
 * have run first, because it caches the mesh and its vertices.
 */
using UnityEngine;

public class PlayButton : MenuButton {
	
	//--------------------------------------------------------------------------
	// CONSTANTES
	//--------------------------------------------------------------------------
	
	private const int MIN_WIDTH = 256;
	private const int MARGIN_W = 56;
	
	//--------------------------------------------------------------------------
	// ATTRIBUTS
	//--------------------------------------------------------------------------
	
	private Mesh _mesh;
	private Vector3[] _vertices;
	
	private float _width = MIN_WIDTH;
	
	
	//--------------------------------------------------------------------------
	// CONSTRUCTEUR
	//--------------------------------------------------------------------------
	
	// Use this for initialization
	protected override void Start () {
		
		// Reading MeshFilter.mesh gives this object its own mesh instance, so moving vertices
		// doesn't affect other objects using the same asset.
		_mesh = gameObject.GetComponent<MeshFilter>().mesh;
		_vertices = _mesh.vertices;
		
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update () { }


	//--------------------------------------------------------------------------
	// METHODES PUBLIQUES
	//--------------------------------------------------------------------------
	 
	public override void setLabel(string label) {
		text = label;
		refresh();
	}


	private float width {
		set {
			// The width stays between 256 and 560.
			value = Mathf.Clamp(value, MIN_WIDTH, MAX_WIDTH);
			_width = value;
			
			// Vertices 1 and 3 form the outer right edge at +w, and 0 and 2 sit 36 units further
			// in. Vertices 8 to 11 mirror these on the left, and all other vertices stay in place.
			float w = value / 2;
			float w2 = w - 36;
			_vertices[3].x = w;
			_vertices[1].x = w;
			_vertices[0].x = w2;
			_vertices[2].x = w2;
			_vertices[10].x = -w;
			_vertices[11].x = -w;
			_vertices[9].x = -w2;
			_vertices[8].x = -w2;
			_mesh.vertices = _vertices;
			
			// The collider is kept as wide as the drawn button so the whole shape is clickable.
			resizeCollider(value);
			
		} get {
			return _width;
		}
	}
	
	protected override void refresh() {
		int w = MARGIN_W * 2;
		// The needed width is the label's scaled width plus 112 padding; a 300-wide label gives
		// 412. Above 560, the label is shrunk to MAX_WIDTH - 112 = 448.
		float n = label.width * label.transform.localScale.x + w;
		if(n > MAX_WIDTH) {
			n = MAX_WIDTH;
			resizeLabel(MAX_WIDTH - w);
		}
		
		width = n;
	}
}
