/*
 * Searches only the direct children of a parent by tag, since enumerating a Transform yields only
 * its immediate children.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GetChildByTag {
    public static GameObject FindGameObjectInChildWithTag(GameObject parent, string tag) {
        foreach (Transform child in parent.transform){
            // Returns the first active match, or null when none is found.
            if(child.gameObject.tag == tag && child.gameObject.activeSelf) {
                return child.gameObject;
            }
        }
        return null;
    }

    public static List<GameObject> FindGameObjectListInChildWithTag(GameObject parent, string tag) {
        Transform children = parent.transform;
        List<GameObject> gameList = new List<GameObject>();

        foreach (Transform child in children) {
            // Includes inactive children; with no match, it returns an empty list rather than
            // null.
            if(child.gameObject.tag == tag) {
                gameList.Add(child.gameObject);
            }
        }
        return gameList;
    }
}
