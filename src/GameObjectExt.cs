using UnityEngine;

public static class GameObjectExt 
{
    public static string GetPath(this GameObject self)
    {
        // Returns the hierarchy path from the root, such as "/Root/Child". A null object yields
        // null.
        if (self == null) {
            return null;
        }
    	string path = "/" + self.name;
        // Walks up the parents, adding each name to the front of the path.
        while (self.transform.parent != null) {
        	self = self.transform.parent.gameObject;
            path = "/" + self.name + path;
        }
        return path;
    }
}
