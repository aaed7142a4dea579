using UnityEngine;

//http://answers.unity3d.com/questions/195055/create-a-read-only-property-in-the-inspector.html
public class DisplayOnlyAttribute : PropertyAttribute { }
