/*
 * Holds only an empty init method and no state.
 */
using UnityEngine;

public class FileManager {

    public void init() {

    }
	
}
