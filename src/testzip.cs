/*
 * Declares an empty component that only imports the SharpZipLib zip namespaces.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

public class testzip : MonoBehaviour
{

}
