// Stand-in for 2D Toolkit (tk2d) sprites: a plain stand-in written from the game's calls.
// Art is blank: a sprite collection is a list of sprite names, and a sprite is a collection plus an index
// (spriteId), a colour and a scale. Nothing is drawn; CurrentSpriteName is what the sprite shows.
using System.Collections.Generic;
using UnityEngine;

// A sprite collection: the names of its sprites, in id order.
public class tk2dSpriteCollectionData : Object {
	public List<string> spriteNames = new List<string>();

	public tk2dSpriteCollectionData(string name, params string[] names) {
		this.name = name;
		spriteNames.AddRange(names);
	}

	// The index of the name, or -1 for a name the collection does not hold.
	public int GetSpriteIdByName(string name) {
		return spriteNames.IndexOf(name);
	}

	// The name at id, or null for an invalid id.
	public string GetSpriteName(int id) {
		return id >= 0 && id < spriteNames.Count ? spriteNames[id] : null;
	}
}

public class tk2dBaseSprite : MonoBehaviour {
	public tk2dSpriteCollectionData Collection;
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	// The name of the sprite shown: the collection's name at spriteId, or null (no collection, invalid id).
	public string CurrentSpriteName {
		get { return (object)Collection == null ? null : Collection.GetSpriteName(spriteId); }
	}

	public int GetSpriteIdByName(string name) {
		return (object)Collection == null ? -1 : Collection.GetSpriteIdByName(name);
	}

	public void SetSprite(tk2dSpriteCollectionData collection, string name) {
		Collection = collection;
		spriteId = GetSpriteIdByName(name);
	}

	public void SetSprite(string name) {
		spriteId = GetSpriteIdByName(name);
	}
}

public class tk2dSprite : tk2dBaseSprite {
}

// A sprite showing only the part inside ClipRect (0..1 of its width and height).
public class tk2dClippedSprite : tk2dBaseSprite {
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}
