/*
 * Builds a match situation from a schema asset. The schema's area list is cloned, and each area
 * whose difficulty tag suits the main player's vision adequacy spawns its objects; then every
 * area's behaviours run over a dictionary that maps hashed area or tag names to the spawned
 * objects. Randomly placed objects are spread with a quad tree over the stadium border, so a
 * crowded point is retried nearby, unless QuadTreeAvaibility refuses, as it does for areas with a
 * free-kick behaviour. Spawned objects are pivot-adjusted, moved into their parent frame,
 * optionally mirrored on z, and turned toward a look-at object or the area's forward. Finally the
 * player is pushed away from the ball and the ball's pose is written to shootParam.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Schema;
using QuadTree;
using FootballManagement;

public class SetupSchemaCommand : BaseCommand
{
    private const string schemaBehavioursPath = "Schema/Behaviours/";

    private SetupEnvironmentParam param;
    /// <summary>
    /// Receives the free-kick players in alwaysSkinned and the ball's starting position and
    /// rotation. Nothing here assigns it, so it must be set before Execute_pv runs, because
    /// CleanAlwaysSkinned dereferences it first.
    /// </summary>
    public ShootParam shootParam;
    
    private SchemaController schemaController = new SchemaController();
    /// <summary>
    /// Exists only while Execute_pv is spawning. TrySpawn treats null as no free spot and returns
    /// false, so quad-tree placement fails once this is cleared.
    /// </summary>
    private QuadTree<GameObject> quadTree = null;

    private float quadTreeScale = 1f;
    private int quadTreePerNode = 1;
    /// <summary>
    /// Smallest horizontal distance kept between the player and the ball after setup, in world
    /// units.
    /// </summary>
    public float minDisplaceFromBall = 10f;
    
    /// <summary>
    /// Objects waiting to be oriented, grouped by the look-at tag of their area. It is filled while
    /// one area spawns and cleared at the end of SpawnEntities.
    /// </summary>
    private Dictionary<string, List<GameObject>> containerToRotateObjects = new Dictionary<string, List<GameObject>>();

    public SetupSchemaCommand()
        : base()
    {
    }

	public static SetupSchemaCommand Create ()
	{
		return ScriptableObject.CreateInstance<SetupSchemaCommand>();
	}

    protected override void Execute_pv()
    {
        // parameters must be a SetupEnvironmentParam, or the cast throws. Specular and
        // SpecularRotation read its schemaLoadInfo later.
        param = ((SetupEnvironmentParam) this.parameters);
        // Clears the players recorded by a previous run before SetObjectForBarrier adds new ones.
        CleanAlwaysSkinned ();
        // The Resources path takes the form Schema/p/n, where p is schemaLoadInfo.path and n is
        // schemaLoadInfo.name.
        string schemaPath = "Schema" + '/' + param.schemaLoadInfo.path + '/' + param.schemaLoadInfo.name;

        SchemaReference schemaReference = Resources.Load<SchemaReference>(schemaPath);

        schemaController.LoadSchema(param.schemaLoadInfo.name, schemaReference, FootballArea.SchemaID);
        // The area list is read from a clone because the controller unloads the schema on the next
        // line. All spawning below works on this copy.
        Property schemaDefinition = (Property)schemaController.Property(param.schemaLoadInfo.name).Clone();
        schemaController.UnloadSchema(param.schemaLoadInfo.name);

        Stadium stadium = (MatchResourcesManager.Instance.GetObjectByID("Stadium")).GetComponent<Stadium>();
        Bounds stadiumBounds = stadium.GetComponent<Stadium>().StadiumBorder.bounds();
        // The quad tree spans the stadium border on the XZ plane with one item per node, so
        // TrySpawn can detect points already taken by earlier spawns.
        quadTree = new QuadTree<GameObject>(QuadTreeBoundAlignment.XZ, stadiumBounds, quadTreePerNode);
        quadTree.Scale(quadTreeScale);
        MatchResourcesManager.Instance.ReleaseObject(stadium.gameObject);

        GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
        MatchResourcesManager.Instance.ReleaseObject(ball);

        //1) Difficulty

        ManagementDataManager adsm = ManagementDataManager.GetInstance();
        Player player = adsm.MainPlayer;
        MatchInPlayManagementData mipm = MatchPlayer.GetInstance().ActiveMatchInPlay;
        SkillAdequacy adeguacy = SkillAdequacy.Adequate;
        // Without an active match or a main player, the adequacy stays Adequate, which lets every
        // area spawn.
        if (mipm != null && player != null)
            adeguacy = AdequacyEvaluator.Evaluate(player, mipm.match).vision.adequacy;

        // Shared by spawning and behaviours. The key is a string hash (an area name or a TagBag
        // tag ID), and the value holds every object spawned under it.
        Dictionary<int, List<GameObject>> dictObjectsBehaviours = new Dictionary<int, List<GameObject>>();
        //spawn
        for (int i = 0; i < schemaDefinition.AreaList.Count; i++)
        {
            FootballArea area = (FootballArea)schemaDefinition.AreaList[i];
            SpawnEntities(area, adeguacy, dictObjectsBehaviours);
		}

        //2) exec behaviour
        for (int i = 0; i < schemaDefinition.AreaList.Count; i++)
        {
            FootballArea area = (FootballArea)schemaDefinition.AreaList[i];
            // Behaviours run only after all areas have spawned. Each behaviour can therefore find
            // in the dictionary the objects of every area, including areas listed after its own.
            ExecuteBehaviour(area, dictObjectsBehaviours);
        }

        ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
        // The ball's force system is initialised on the stadium ground, then stopped and made
        // kinematic before its pose is read.
        ball.GetComponent<BallForcesSystem>().Init(stadium.ground.gameObject);

        ball.GetComponent<BallForcesSystem>().StopSystem();

        ball.GetComponent<BallForcesSystem>().SetKinematic();

        GameObject player_obj = (MatchResourcesManager.Instance.GetObjectByID("Player"));
        // Distance is measured on the ground plane only, because both y values are dropped.
        Vector3 distanceBetween = player_obj.transform.position - ball.transform.position;
        distanceBetween.y = 0;
        Vector3 ballPos = ball.transform.position;
        ballPos.y = 0;
        if (distanceBetween.magnitude < minDisplaceFromBall)
        {
            // Pushes the player out along the ball-to-player direction to exactly
            // minDisplaceFromBall, at y 0. With the ball at the origin and the player at (3, 0,
            // 4), the distance is 5 < 10, so the player moves to (6, 0, 8). If the two coincide
            // horizontally, normalized gives zero and the player lands on the ball position.
            player_obj.transform.position = ballPos + (distanceBetween.normalized * minDisplaceFromBall);
        }
        MatchResourcesManager.Instance.ReleaseObject(ball);
		MatchResourcesManager.Instance.ReleaseObject(player_obj);

        // Stores the ball's pose after setup as the shot's starting position and rotation.
        shootParam.startBallPosition = ball.transform.position;
        shootParam.startBallRotation = ball.transform.rotation;

        // After the tree is dropped, every later TrySpawn call returns false.
        quadTree = null;
        commandEndCallback();
    }

    /// <summary>
    /// Returns the frame that areas with UseParentTransform are placed in: the object named by
    /// TagBagTransformParentId, or that object's ground when it is a Stadium. Otherwise the stadium
    /// ground is returned, but TransformCoordinates ignores the pivot when UseParentTransform is
    /// off.
    /// </summary>
    private Transform GetAreaParentTransform(FootballArea area)
    {
        Transform areaParentTransform = null;
        if (area.UseParentTransform)
        {
            GameObject parentGO = MatchResourcesManager.Instance.GetObjectByID(area.TagBagTransformParentId);
            areaParentTransform = parentGO.transform;
            Stadium stadiumInScene = parentGO.GetComponent<Stadium>();
            if (stadiumInScene != null)
            {
                areaParentTransform = stadiumInScene.ground;
            }
            MatchResourcesManager.Instance.ReleaseObject(parentGO);
        }
        else
        {
            GameObject stadium = MatchResourcesManager.Instance.GetObjectByID("Stadium");
            Stadium stadiumGO = stadium.GetComponent<Stadium>();
            areaParentTransform = stadiumGO.ground;
            MatchResourcesManager.Instance.ReleaseObject(stadium);
        }
        return areaParentTransform;
    }

    /// <summary>
    /// Filters areas by the player's vision adequacy. Adequate spawns every area, NotQuiteAdequate
    /// skips the medium tag, and Inadequate skips medium and hard. Any other adequacy value leaves
    /// doSpawn false, so nothing in the area spawns.
    /// </summary>
    private bool SpawnAreaDifficulty(SkillAdequacy adeguacyOfPlayer, int areaTagId)
    {
        bool doSpawn = false;
        switch (adeguacyOfPlayer)
        {
            case SkillAdequacy.Adequate: //spawna tutto
                
                doSpawn = true;
                break;
            case SkillAdequacy.NotQuiteAdequate: //non spawna l'area media
                if (areaTagId == StaticConf.Tags.mediumAreaTag)
                    doSpawn = false;
                else
                    doSpawn = true;
                break;
            case SkillAdequacy.Inadequate: //non spawna aree medie e difficili
                if (areaTagId == StaticConf.Tags.mediumAreaTag || areaTagId == StaticConf.Tags.hardAreaTag)
                    doSpawn = false;
                else
                    doSpawn = true;
                break;
        }
        return doSpawn;
    }

    /// <summary>
    /// Spawns one area if its difficulty allows. An area without listed entities gets random
    /// positions: MinSpawnCount guaranteed objects, plus one chance roll for each further slot up
    /// to MaxSpawnCount. An area with entities spawns exactly those, at their stored positions and
    /// optional scale. Afterwards the objects gathered for rotation are turned toward their look-at
    /// target or the area's forward.
    /// </summary>
    private void SpawnEntities(FootballArea area, SkillAdequacy adeguacy, Dictionary<int, List<GameObject>> dictObjectsBehaviours)
    {
        if (SpawnAreaDifficulty(adeguacy, area.AreaTagId))
        {
            Transform areaParentTransform = GetAreaParentTransform(area);
            //area parent valutazione

            bool quad = QuadTreeAvaibility(area);

            if (area.EntityList.Count == 0)
            {
                if (area.MinSpawnCount > 0)
                {
                    for (int i = 0; i < area.MinSpawnCount; i++)
                    {
                        if (quad) // cerca un punto fra i punti spawnabili
                            SpawnObjectWithQuadTree(area, areaParentTransform, dictObjectsBehaviours);
                        else
                            SpawnObjects(area, areaParentTransform, dictObjectsBehaviours);
                    }
                }
                // If MaxSpawnCount is not above MinSpawnCount, this count is zero or negative and
                // no extra rolls happen.
                int diffMinMaxSpawnNumber = (area.MaxSpawnCount - area.MinSpawnCount);
                for (int i = 0; i < diffMinMaxSpawnNumber; i++)
                {
                    int randomCount = UnityEngine.Random.Range(1, 101);
                    // Range(1, 101) yields 1 to 100, and a roll spawns only when it is below
                    // Percentage. With Percentage 50, rolls 1 to 49 pass, so each extra slot
                    // spawns 49 times in 100.
                    if (randomCount < area.Percentage)
                    {
                        if (quad) // cerca un punto fra i punti spawnabili
                            SpawnObjectWithQuadTree(area, areaParentTransform, dictObjectsBehaviours);
                        else
                            SpawnObjects(area, areaParentTransform, dictObjectsBehaviours);
                    }
                }
            }
            else {
                for (int i = 0; i < area.EntityList.Count; i++)
                {
                    // value i entity: position, rotation, TagBagID
                    GameObject ent = MatchResourcesManager.Instance.GetObjectByID(
                                        area.EntityList[i].TagBagID,
                                        area.EntityList[i].Position,
                                        Quaternion.Euler(area.EntityList[i].Rotation));

                    // The steps run in this order: face the area's forward, drop to the pivot,
                    // move into the parent frame, then mirror. Mirroring therefore acts on the
                    // final world position.
                    ent.transform.forward = area.Forward;
                    SchemaPivot(ent);
                    TransformCoordinates(area, areaParentTransform, ent);
                    Specular(ent);

                    if (area.EntitiesUseScale)
                        ent.transform.localScale = area.EntityList[i].Scale;

                    // Registered under the hash of the area name so that the area's behaviours can
                    // find it.
                    AddObjectToDictionary(dictObjectsBehaviours, area.Name.GetHashCode(), ent);

                    ObjectsPool.ManagedObject.SetActive(ent, true);
                    //creo selezionatore per compagno di squadra
                    if (area.EntityList[i].TagBagID == "Teammate")
                    {
                        AddMateSelector(ent);
                    }
                    //aggiungo al container per orientamento
                    AddObjectToRotate(area.LookAtTag, ent);

                    MatchResourcesManager.Instance.ReleaseObject(ent);
                }
            }
            // Orients each group. When an object with the group's tag exists, the members look at
            // its position flattened to y 0. Otherwise they take this area's forward and are
            // mirrored if the schema is specular.
            foreach (KeyValuePair<string, List<GameObject>> lookAtGroup in containerToRotateObjects)
            {
                GameObject lookAtGO = MatchResourcesManager.Instance.GetObjectByID(lookAtGroup.Key);
                if (lookAtGO != null)
                {
                    Transform lookAt = lookAtGO.transform;
                    for (int i = 0; i < lookAtGroup.Value.Count; i++)
                    {
                        Vector3 lookAtPos = lookAt.position;
                        lookAtPos.y = 0;
                        lookAtGroup.Value[i].transform.LookAt(lookAtPos);
                    }
                    MatchResourcesManager.Instance.ReleaseObject(lookAtGO);
                }
                else
                {
                    for (int i = 0; i < lookAtGroup.Value.Count; i++)
                    {
                        lookAtGroup.Value[i].transform.forward = area.Forward;
                        SpecularRotation(lookAtGroup.Value[i]);
                    }
                }
            }
            // Clearing here keeps this area's objects from being rotated again with the next
            // area's forward.
            containerToRotateObjects.Clear();
        }
    }

    /// <summary>
    /// An area with any FreeKick behaviour skips the quad tree and uses SpawnObjects. That is also
    /// the only path that applies the free-kick pose.
    /// </summary>
    protected virtual bool QuadTreeAvaibility(FootballArea area)
    {
        for (int i = 0; i < area.BehaviourListIns.Count; i++)
        {
            if(area.BehaviourListIns[i].BehaviourType == SchemaBehaviourType.FreeKick)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Places one object, or the objects its TagBag expands to, at a random point in the area with
    /// no overlap check. It then queues them for rotation, free-kick posing and teammate selectors.
    /// </summary>
    private void SpawnObjects(FootballArea area, Transform parentTransform, Dictionary<int, List<GameObject>> dictObjectsBehaviours)
    {
        List<GameObject> spawnList = new List<GameObject>();
        //il puto punto 
        Vector3 pos = UnityPointGenerator(area);
        spawnList.AddRange(GetObjectsByParentId(area.TagBagID, pos, area, parentTransform, dictObjectsBehaviours));
        AddObjectToRotate(area.LookAtTag, spawnList);
        SetObjectForBarrier(area, spawnList);
        SpawnMateSelector(area, spawnList);
    }

    /// <summary>
    /// Spawns the object with the given ID at pos and expands it through its TagBag. When it has no
    /// TagBag, the object itself is placed, activated and registered instead, so the returned list
    /// holds either the expanded objects or the object alone.
    /// </summary>
    private List<GameObject> GetObjectsByParentId(string id, Vector3 pos, FootballArea area, Transform parentTransform, Dictionary<int, List<GameObject>> dictObjectsBehaviours)
    {
        List<GameObject> spawnList = new List<GameObject>();
        GameObject obj = MatchResourcesManager.Instance.GetObjectByID(id, pos, Quaternion.identity);
        InstantiateObjectViaTagBag(obj, ref spawnList, area, parentTransform, dictObjectsBehaviours);
        if (spawnList.Count == 0 && obj != null)
        {
            SchemaPivot(obj);
            TransformCoordinates(area, parentTransform, obj);
            Specular(obj);
            ObjectsPool.ManagedObject.SetActive(obj, true);
            spawnList.Add(obj);
            AddObjectToDictionary(dictObjectsBehaviours, area.Name.GetHashCode(), obj);
        }
        MatchResourcesManager.Instance.ReleaseObject(obj);
        return spawnList;
    }

    /// <summary>
    /// Nulls each entry before clearing the list. Nothing happens if shootParam has no list.
    /// </summary>
    private void CleanAlwaysSkinned ()
    {
        if (shootParam.alwaysSkinned != null)
        {

            for (int i = 0; i < shootParam.alwaysSkinned.Count; i++)
            {
                shootParam.alwaysSkinned[i] = null;
            }
            shootParam.alwaysSkinned.Clear();
        }
    }

    /// <summary>
    /// In an area with a FreeKick behaviour, every spawned object is recorded in alwaysSkinned and
    /// given a fixed default pose at time 0. Each object needs a SoccerPlayerAnimation component.
    /// </summary>
    private void SetObjectForBarrier(FootballArea area, List<GameObject> spawnList)
    {
        bool barriera = false;
        for (int i = 0; i < area.BehaviourListIns.Count; i++)
        {
            if (area.BehaviourListIns[i].BehaviourType == SchemaBehaviourType.FreeKick)
            {
                barriera = true;
            }
        }
        if (barriera)
        {
            for (int i = 0; i < spawnList.Count; i++)
            {

                shootParam.alwaysSkinned.Add(spawnList[i]);
                SoccerPlayerAnimation player = spawnList[i].GetComponent<SoccerPlayerAnimation>();
                player.SetDefaultPose("LodA_WallMixedT1C05L_RL", 0.0f);
            }
        }
    }

    /// <summary>
    /// Adds a selector arrow to each spawned object when the area spawns teammates.
    /// </summary>
    private void SpawnMateSelector(FootballArea area, List<GameObject> spawnList)
    {
        for (int i = 0; i < spawnList.Count; i++)
        {
            if (area.TagBagID == "Teammate")
            {
                AddMateSelector(spawnList[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Tries the random point first, then up to three more points within 2.5 units of it in random
    /// horizontal directions. If every attempt fails, nothing is spawned for this slot.
    /// </summary>
    private void SpawnObjectWithQuadTree(
        FootballArea area,
        Transform parentTransform,
        Dictionary<int, List<GameObject>> dictObjectsBehaviours)
    {
        List<GameObject> spawnList = new List<GameObject>();
        float boundSize = 2.50f;
        int maxTry = 3;

        Vector3 currentPoint = UnityPointGenerator(area);
        Vector3 pos = currentPoint;

        // TrySpawn is evaluated before the i < maxTry test, so it runs at most four times: once at
        // the original point and once per retry.
        for (int i = 0; !TrySpawn(area, parentTransform, pos, boundSize, ref spawnList, dictObjectsBehaviours) && i < maxTry; i++)
        {
            Vector3 newDir = new Vector3(UnityEngine.Random.Range(-359, 359), UnityEngine.Random.Range(-359, 359), UnityEngine.Random.Range(-359, 359));
            // Only the x and z of the 3D-normalized direction are used, so the offset is at most
            // 2.5 and shrinks when the random y part dominates. For example, (300, 0, 0) shifts x
            // by 2.5, while (0, 300, 0) shifts nothing. The height stays that of the original
            // point.
            pos = Vector3.right * (currentPoint.x + newDir.normalized.x * boundSize) +
                        Vector3.up * (currentPoint.y) +
                        Vector3.forward * (currentPoint.z + newDir.normalized.z * boundSize);
        }

        AddObjectToRotate(area.LookAtTag, spawnList);
        SpawnMateSelector(area, spawnList);
    }

    /// <summary>
    /// Spawns at quadTreePos only when the quad tree query there returns fewer than MaxItems items.
    /// It inserts the object with a cube of side boundSize, then expands its TagBag as
    /// GetObjectsByParentId does. The point checked is the schema point before the parent transform
    /// and mirroring are applied.
    /// </summary>
    private bool TrySpawn(FootballArea area, Transform parentTransform, Vector3 quadTreePos, float boundSize, ref List<GameObject> spawnList, Dictionary<int, List<GameObject>> dictObjectsBehaviours)
    {
        if (quadTree != null)
        {
            int count = 0;
            int maxTry = 5;
            List<QuadTreePositionItem<GameObject>> items = new List<QuadTreePositionItem<GameObject>>();
            quadTree.GetItems(quadTreePos, ref items);
            // Spawning happens only if this loop never runs, that is, when the first query already
            // returns fewer than MaxItems items. Otherwise count ends nonzero and the method
            // returns false.
            for (; items.Count >= quadTree.MaxItems && count < maxTry;)
            {
                quadTree.GetItems(quadTreePos, ref items);
                count++;
            }
            // trovato il punto
            if (count == 0)
            {
                GameObject po = MatchResourcesManager.Instance.GetObjectByID(area.TagBagID, quadTreePos, Quaternion.identity);
                QuadTreePositionItem<GameObject> pushObject = new QuadTreePositionItem<GameObject>(
                    po,
                    quadTree.BoundAlign,
                    quadTreePos,
                    new Bounds(new Vector3(0, 0, 0), new Vector3(boundSize, boundSize, boundSize)));
                // The object is inserted before TagBag expansion, so the tree records the
                // requested point even when the object is replaced by its tag objects.
                quadTree.Insert(pushObject);

                List<GameObject> goInPos = new List<GameObject>();
                InstantiateObjectViaTagBag(po, ref goInPos, area, parentTransform, dictObjectsBehaviours);

                if (goInPos.Count == 0 && po != null)
                {
                    SchemaPivot(po);
                    TransformCoordinates(area, parentTransform, po);
                    Specular(po);
                    ObjectsPool.ManagedObject.SetActive(po, true);
                    goInPos.Add(po);
                    AddObjectToDictionary(dictObjectsBehaviours, area.Name.GetHashCode(), po);
                }

                MatchResourcesManager.Instance.ReleaseObject(po);

                spawnList.AddRange(goInPos);
                return true;
            }
        }

        return false;
    }

    private void AddObjectToDictionary(Dictionary<int, List<GameObject>> dictObjectsBehaviours, int hashcode, GameObject obj)
    {
        List<GameObject> tmpList = null;
        if (dictObjectsBehaviours.TryGetValue(hashcode, out tmpList))
        {
            tmpList.Add(obj);
        }
        else
        {
            tmpList = new List<GameObject>();
            tmpList.Add(obj);
            dictObjectsBehaviours.Add(hashcode, tmpList);
        }
    }

    #region EXEC SCHEMA BEHAVIOURS

    /// <summary>
    /// Runs each behaviour of the area in list order, passing the shared dictionary.
    /// </summary>
    private void ExecuteBehaviour(FootballArea area, Dictionary<int, List<GameObject>> dictObjectsBehaviours)
    {
        for (int i = 0; i < area.BehaviourListIns.Count; i++)
        {
            area.BehaviourListIns[i].Execute(area, dictObjectsBehaviours);
        }
    }
    #endregion

    #region TRANSFORM FUNCTIONS
    /// <summary>
    /// Mirrors across the z = 0 plane when the schema is specular. For example, position (10, 0, 5)
    /// facing (0, 0, 1) becomes (10, 0, -5) facing (0, 0, -1).
    /// </summary>
    private void Specular(GameObject obj)
    {
        if (param.schemaLoadInfo.specular)
        {
            Vector3 objPos = obj.transform.position;
            objPos.z = -objPos.z;
            obj.transform.position = objPos;
            SpecularRotation(obj);
        }
    }

    private void SpecularRotation(GameObject obj)
    {
        if (param.schemaLoadInfo.specular)
        {
            Vector3 objForward = obj.transform.forward;
            objForward.z = -objForward.z;
            obj.transform.forward = objForward;
        }
    }

    /// <summary>
    /// The position is taken in the pivot's frame and moved to world space with TransformPoint; the
    /// pivot's rotation is composed with the object's rotation.
    /// </summary>
    private void TransformCoordinates(FootballArea area, Transform pivot, GameObject obj) //localizza il parent in coordinate world (per area)
    {
        // The forward is reset to area.Forward before the pivot rotation is applied. So a pivot
        // turned 90 degrees about y makes an area forward of +z face +x.
        if (area.UseParentTransform && pivot != null)
        {
            Vector3 transfPos = pivot.TransformPoint(obj.transform.position);
            obj.transform.position = transfPos;

            obj.transform.forward = area.Forward;

            obj.transform.rotation = pivot.rotation * obj.transform.rotation;
        }
    }

    /// <summary>
    /// Lowers the object by the local height of its first direct child tagged SchemaPivot. A pivot
    /// at local y 0.9 moves an object from y 0 to -0.9. Objects without such a child are left
    /// untouched.
    /// </summary>
    private void SchemaPivot(GameObject objectToSearch)
    {
        foreach (Transform child in objectToSearch.transform)
        {
            if (child.tag == "SchemaPivot")
            {
                Vector3 moveUp = objectToSearch.transform.position;
                moveUp.y = moveUp.y - child.localPosition.y;
                objectToSearch.transform.position = moveUp;
                break;
            }
        }
    }

    /// <summary>
    /// For an object with a TagBag, spawns each tagged object, then places, activates and registers
    /// it under the hash of its TagsID entry before recursing into it. Any object that itself has a
    /// TagBag is removed from outList, so only objects without one remain. An object without a
    /// TagBag is left as it is.
    /// </summary>
    private void InstantiateObjectViaTagBag(GameObject obj, ref List<GameObject> outList, FootballArea area, Transform parentTransform, Dictionary<int, List<GameObject>> dictObjectsBehaviours)
    {
        TagBag bag = obj.GetComponent<TagBag>();
        List<GameObject> added = new List<GameObject>();
        if (bag != null)
        {
            for (int j = 0; j < bag.tags.Count; j++)
            {
                GameObject t = MatchResourcesManager.Instance.GetObjectByID(bag.tags[j].ID);

                SchemaPivot(t);
                TransformCoordinates(area, parentTransform, t);
                Specular(t);
                ObjectsPool.ManagedObject.SetActive(t, true);
                outList.Add(t);
                added.Add(t);
                AddObjectToDictionary(dictObjectsBehaviours, bag.TagsID[j].GetHashCode(), t);
            }
            // The top-level object was never added to outList, so this removal matters only for
            // tagged objects that the calling level added.
            outList.Remove(obj);
            MatchResourcesManager.Instance.ReleaseObject(obj);
            obj = null;
        }
        else {
            return;
        }
        foreach (GameObject go in added)
        {
            InstantiateObjectViaTagBag(go, ref outList, area, parentTransform, dictObjectsBehaviours);
        }
    }

    /// <summary>
    /// Picks a point in a sphere of radius Size around Position, blending each axis with Position
    /// by LockOnX, LockOnY and LockOnZ: 1 pins that axis to Position, and 0 leaves it random.
    /// Position (10, 0, 20), Size 3, LockOnY 1 and a unit sample of (0.5, 0.2, -0.4) give (11.5, 0,
    /// 18.8).
    /// </summary>
    private Vector3 UnityPointGenerator(FootballArea footballArea)
    {
        Vector3 spawn = UnityEngine.Random.insideUnitSphere;
        float dim = footballArea.Size;
        spawn = Vector3.right * (footballArea.LockOnX * footballArea.Position.x + (1-footballArea.LockOnX) * (spawn.x * dim + footballArea.Position.x)) +
                    Vector3.up * (footballArea.LockOnY * footballArea.Position.y + (1 - footballArea.LockOnY) * (spawn.y * dim + footballArea.Position.y)) +
                    Vector3.forward * (footballArea.LockOnZ * footballArea.Position.z + (1 - footballArea.LockOnZ) * (spawn.z * dim + footballArea.Position.z));
        return spawn;
    }

    private void AddObjectToRotate(string areaTag, GameObject currentObject)
    {
        if (containerToRotateObjects.ContainsKey(areaTag))
        {
            containerToRotateObjects[areaTag].Add(currentObject);
        }
        else
        {
            List<GameObject> goList = new List<GameObject>();
            goList.Add(currentObject);
            containerToRotateObjects.Add(areaTag, goList);
        }
    }

    private void AddObjectToRotate(string areaTag, List<GameObject> goList)
    {
        if (containerToRotateObjects.ContainsKey(areaTag))
        {
            for (int i = 0; i < goList.Count; i++)
            {
                containerToRotateObjects[areaTag].Add(goList[i]);
            }

        }
        else
        {
            // The caller's list itself is stored, not a copy, so later objects added under this
            // tag also land in that list.
            containerToRotateObjects.Add(areaTag, goList);
        }
    }
    #endregion

    /// <summary>
    /// Attaches a selector arrow as a child of the given object, at local height 2 with a small
    /// sideways offset and one tenth scale relative to the object.
    /// </summary>
    private void AddMateSelector(GameObject parentGO)
    {
        GameObject arrow = MatchResourcesManager.Instance.GetObjectByID("MateSelector", parentGO.transform.position, Quaternion.identity);
        arrow.transform.parent = parentGO.transform;
        arrow.transform.localPosition = (Vector3.right * -0.186964f + Vector3.up * 2f);
        arrow.transform.localScale = Vector3.right * 0.1f + Vector3.up * 0.1f + Vector3.forward * 0.1f;
        ObjectsPool.ManagedObject.SetActive(arrow, true);
        MatchResourcesManager.Instance.ReleaseObject(arrow);
    }

    /// <summary>
    /// Drops the quad tree so that an interrupted run leaves no placement state behind.
    /// </summary>
    protected override void Interrupt_pv()
    {
        base.Interrupt_pv();
        quadTree = null;
    }


    /// <summary>
    /// Clears per-run spawn state. The cloned schema and the dictionary are local to Execute_pv and
    /// need no reset.
    /// </summary>
    public override void Reset()
    {
        containerToRotateObjects.Clear();
        quadTree = null;
    }
}
