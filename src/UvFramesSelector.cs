/*
 * Lazily loads one selector from Resources. It maps a meshType to a UvFrame in its list, then a
 * frameType to that frame's stored UV data.
 */
using UnityEngine;

public class UvFramesSelector : MonoBehaviour {

	private static UvFramesSelector instance;

	[SerializeField]
	private UvFrame[] frameList;

	public static void Init() {
		// The selector loads only once, although getFrame calls Init each time.
		if (instance == null) {
			instance = ResourcesHelper.Load<UvFramesSelector>("Breaks/FrameSelector");
		}

	}

	public UvFrameData getFrameInternal(meshType _mesh, UvFrame.frameType _frame) {
		return frameList[(int)_mesh].getFrameData(_frame);
	}

	public static UvFrameData getFrame(meshType _mesh, UvFrame.frameType _frame) {
		Init();
		return instance.getFrameInternal(_mesh, _frame);
	}

	public UvFrame getFrameList(meshType _mesh) {
		return frameList[(int)_mesh];
	}

	/// <summary>
	/// Values index frameList, so their order must match the serialized list.
	/// </summary>
	public enum meshType {
		defaultBreak,
		sirpale1
	}


}
