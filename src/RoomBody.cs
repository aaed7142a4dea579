/*
 * Sets up one reusable room: on wake it instantiates its parts, finds its floor, extinguisher,
 * door and decorator components, and static-batches the result. resetBody prepares the room for
 * reuse and, for any room but the first, starts a loop that kills damageable objects in a box in
 * front of the room every half second. runActivations decorates the room, enables extinguishers
 * and door text, and stops that loop.
 */
using UnityEngine;
using System.Collections;

public class RoomBody : MonoBehaviour
{
    [SerializeField]
    private RoomEndPoint endPoint;
    public NextRoomDoor door;

    private Extinguishers extinguishers;
    MasterDecorator decorator;

    public int myRoomNumber;

    FloorMaterialReplace materialReplace;
    void Awake()
    {
        // Runs before the lookups below, so they also search the parts just instantiated.
        RoomPartLoader[] loaders = gameObject.GetComponentsInChildren<RoomPartLoader>();
        foreach (RoomPartLoader loader in loaders)
        {
            loader.loadItem();
        }

        materialReplace = gameObject.GetComponentInChildren<FloorMaterialReplace>();
        extinguishers = gameObject.GetComponentInChildren<Extinguishers>();
        // Includes inactive objects, so a hidden door is still found.
        door = gameObject.GetComponentInChildren<NextRoomDoor>(true);


        decorator = gameObject.GetComponentInChildren<MasterDecorator>();

        // Combines the statically flagged meshes under this room once the parts are in place.
        StaticBatchingUtility.Combine(gameObject);

        decorator.resetAll();
    }


    /// <summary>
    /// Parks the room at x = -500, resets the floor and stops the clearing loop.
    /// </summary>
    void OnPrepareScene()
    {
        transform.position = new Vector3(-500,0,0);
        materialReplace.resetToDefault();
        StopAllCoroutines();
    }

    public void resetBody(bool _first)
    {
        decorator.clear();
        extinguishers.ResetExtinguishers();
        door.resetDoor(_first);
        if(!_first)
            StartCoroutine(castObjectsCoroutine());

    }

    public Vector3 getEndPoint()
    {
        return endPoint.getEndPoint();
    }

    public void runActivations()
    {
        decorator.decorateNext();
        materialReplace.replace();
        extinguishers.EnableExtinguishers();
        door.activateText();

        StopAllCoroutines();
    }

    private IEnumerator castObjectsCoroutine()
    {
        while(enabled)
        {
            yield return ValvorioYielders.waitHalfSecond;
            // OverlapBox takes half extents, so the box is 30 by 60 by 28 units. It is centred 15
            // units along world forward from the room and turned with the room's rotation.
            var hits = Physics.OverlapBox(transform.position+Vector3.forward*15, new Vector3(15,30,14) , transform.rotation, DamagePoint.defaultDamageCollisionMask);

            for (int i = 0; i < hits.Length; i++)
            {
                Rigidbody rigid = hits[i].attachedRigidbody;
                AbstractHealth health = rigid.GetComponent<AbstractHealth>();
                health.die(true);
            }

        }

    }






}
