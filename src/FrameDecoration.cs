/*
 * Shows a picture frame with the next texture from a list loaded from the decoTextures resources;
 * the list is reshuffled at each game start.
 */
using UnityEngine;

public class FrameDecoration : RoomDecoration 
{
    static Texture2D[] images;


    [SerializeField] private Renderer m_renderer;

    /// <summary>
    /// Shared by every frame, so consecutive frames step through the list: with 3 images, counts 1,
    /// 2 and 3 give indices 1, 2 and 0.
    /// </summary>
    static int decorateCount;


	public override void Decorate()
    {
        decorateCount++;
        // Reading material gives this renderer its own material instance, so changing its texture
        // does not affect other frames.
        m_renderer.material.mainTexture= images[decorateCount%images.Length];
        base.Decorate();
    }

    public static Texture2D getRandom()
    {
        if(images == null)
        {
            loadDecorations();
        }
        return images[Random.Range(0,images.Length)];
    }


    static void onGameStart()
    {
        images = ArrayTools.shuffle(images);
    }

    /// <summary>
    /// Unsubscribing first keeps the start handler from being added twice when this is called
    /// again.
    /// </summary>
    public static void loadDecorations()
    {
        GameModule.gameStarting -= onGameStart;
        GameModule.gameStarting += onGameStart;
        images = ResourcesHelper.LoadAllAssetsOfType<Texture2D>("decoTextures");
    }

}
