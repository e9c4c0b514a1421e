/*
 * Builds a character's visible equipment on a Unity rig: part prefabs are loaded from asset
 * bundles or Resources, instantiated under the character node, and their skinned meshes are
 * rebound onto the character's own skeleton. The asynchronous path runs ChangeEquipment, which
 * picks default gear ids, then a loading coroutine, then SetEquipment; SetEquipments and
 * SetEquipment(int, int, int) do the same work synchronously. Each slot keeps two objects: the
 * instantiated template, hidden once bound, and a visible rebound copy made by AddEquipment, which
 * RemoveEquipment destroys while showing the template again. A CPartVO list records slot, gear id
 * and enchant level, and SetEquipmentMaterial reads it to choose enchant materials and effects. A
 * nonzero costume id blocks armor slots, and SetBroom attaches a mount prefab chosen by tier.
 */
using ClientCommon.PacketData;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Awake must find the child path Skin/Character and the fixed bone paths under it, and every other
/// method relies on the transforms it caches there.
/// </summary>
public class SwitchEquipment : MonoBehaviour
{
    /// <summary>
    /// Head template instance for slot 8, parented under m_trnfChar. AddEquipment hides it after
    /// copying its skinned mesh into m_objHeadMesh, and RemoveEquipment shows it again; costumes
    /// and the hat slot also hide it directly.
    /// </summary>
    private GameObject m_objHead;

    /// <summary>
    /// Arm template for slot 10, handled like the head; the outfit slot 14 and costumes hide it.
    /// </summary>
    private GameObject m_objArm;

    /// <summary>
    /// Body template for slot 9; its enchant level also decides whether the upper effect plays at
    /// level 15.
    /// </summary>
    private GameObject m_objBody;

    /// <summary>
    /// Foot template for slot 11, handled like the head.
    /// </summary>
    private GameObject m_objFoot;

    /// <summary>
    /// Weapon template for slot 6; its gear id also sets m_nWeaponIdx and the animator's first and
    /// second flags.
    /// </summary>
    private GameObject m_objWeapon;

    /// <summary>
    /// Shield template for slot 7; the costume guard lets it through, like the weapon.
    /// </summary>
    private GameObject m_objShield;

    private GameObject m_objVehicle;

    /// <summary>
    /// Hat object for slot 13, loaded from Resources under Costume/ plus the character index and
    /// gear id; while it is set, the head is unbound and hidden.
    /// </summary>
    private GameObject m_objHat;

    /// <summary>
    /// Outfit object, set from the costume bundle by SetCostume or from Resources by slot 14, and
    /// bound through slot 14. While it is non-null, SetCostume takes its replace branch instead of
    /// hiding the armor.
    /// </summary>
    private GameObject m_objWear;

    /// <summary>
    /// Mount prefab loaded by SetBroom; the live instance is reached through m_vehBroomObject, not
    /// through this field.
    /// </summary>
    private GameObject m_objBroom;

    /// <summary>
    /// Rebound copy of the head mesh, a child of m_trnfChar driven by the character's bones; this
    /// copy is what renders, and GetMeshObject returns its transform. The other fields ending in
    /// Mesh follow the same pattern for their slots.
    /// </summary>
    private GameObject m_objHeadMesh;

    private GameObject m_objArmMesh;

    private GameObject m_objBodyMesh;

    private GameObject m_objFootMesh;

    private GameObject m_objWeaponMesh;

    private GameObject m_objShieldMesh;

    private GameObject m_objVehicleMesh;

    private GameObject m_objHatMesh;

    private GameObject m_objWearMesh;

    /// <summary>
    /// Character node found in Awake; parent of every template and rebound copy, and the root of
    /// the fixed bone paths used for anchors.
    /// </summary>
    private Transform m_trnfChar;

    /// <summary>
    /// Spine anchor that holds the mount instance made by SetBroom.
    /// </summary>
    private Transform m_trnfBroom;

    /// <summary>
    /// Right-hand anchor for weapon enchant effects; PlayWeaponEnchantEffect clears and refills it.
    /// </summary>
    private Transform m_trnfWeponbox1;

    /// <summary>
    /// Left-hand anchor for shield and bow effects, also cleared for several character and weapon
    /// pairs.
    /// </summary>
    private Transform m_trnfWeponbox2;

    /// <summary>
    /// Vehicle component of the current mount instance; SetBroom kills it before making or removing
    /// a mount.
    /// </summary>
    private CVehicleObject m_vehBroomObject;

    /// <summary>
    /// Character index used in the equip_ and effect_ bundle names, the Resources paths and the
    /// SetWeaponEffect rate key.
    /// </summary>
    private int m_nCharIdx;

    /// <summary>
    /// 0 or 1 from the weapon gear id: 1 when the id is nonzero and its thousands part is even. It
    /// selects the animator flags, part of the SetWeaponEffect key and the player's weapon index.
    /// </summary>
    private int m_nWeaponIdx;

    /// <summary>
    /// Layer name given to every rebound mesh; chosen once in Awake.
    /// </summary>
    private string m_sLayerName;

    /// <summary>
    /// Records of slot, gear id and enchant level. Each setter removes a slot's old record before
    /// adding the new one, so FindPart, GetGearid and IsEquippedSlot see at most one record per
    /// slot.
    /// </summary>
    private List<CPartVO> m_partList = new List<CPartVO>();

    /// <summary>
    /// Active costume id, with 0 meaning none. While it is nonzero, SetEquipment and
    /// SetEquipmentMaterial ignore every slot except 6 and 7.
    /// </summary>
    private int m_nCostumeId;

    /// <summary>
    /// Last mount tier given to SetBroom; a stored 0 makes SetBroom return false.
    /// </summary>
    private int m_nMountTierId;

    /// <summary>
    /// The values 0, 1 and 2 match the raw part index that GetEquipmentMaterial takes and the order
    /// of its weapon, shield and armor name prefixes.
    /// </summary>
    public enum RawParts
    {
        Weapon,
        Shield,
        Armor
    }

    /// <summary>
    /// Caches the character node, the broom anchor and both hand anchors by fixed bone paths, so
    /// the rig must use these names. For the layer, with no CPlayerObject the result is Player;
    /// with one, it is Player if PlayerControl is also present and User otherwise, because the
    /// second assignment overrides the first only in the no-CPlayerObject case.
    /// </summary>
    private void Awake()
    {
        this.m_trnfChar = base.transform.Find("Skin/Character");
        this.m_trnfBroom = this.m_trnfChar.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/pos_broom");
        this.m_trnfWeponbox1 = this.m_trnfChar.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/weapon_box01");
        this.m_trnfWeponbox2 = this.m_trnfChar.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/weapon_box02");
        this.m_sLayerName = ((!(base.GetComponent<PlayerControl>() != null)) ? "User" : "Player");
        this.m_sLayerName = ((!(base.GetComponent<CPlayerObject>() != null)) ? "Player" : this.m_sLayerName);
    }

    /// <summary>
    /// Only stores the index; parts already loaded are not reloaded.
    /// </summary>
    public void SetCharacterIdx(int nCharacterIdx)
    {
        this.m_nCharIdx = nCharacterIdx;
    }

    /// <summary>
    /// Starts five default loads in one frame: weapon with id 0, which ChangeEquipment keeps as 0
    /// for slot 6, then head, body, arm and foot with ids 8000 to 11000, which pass through
    /// unchanged because they are nonzero. No shield is loaded, and the coroutines may complete in
    /// any order.
    /// </summary>
    public void Init(int nCharacterIdx)
    {
        this.m_nCharIdx = nCharacterIdx;
        this.ChangeEquipment(6, 0, 0);
        this.ChangeEquipment(8, 8000, 0);
        this.ChangeEquipment(9, 9000, 0);
        this.ChangeEquipment(10, 10000, 0);
        this.ChangeEquipment(11, 11000, 0);
    }

    /// <summary>
    /// StartInit only fills slots that gears does not name with defaults; the listed gears
    /// themselves are not loaded here.
    /// </summary>
    public void Init(int nCharacterIdx, PDAccountHeroGear[] gears)
    {
        this.m_nCharIdx = nCharacterIdx;
        base.StartCoroutine(this.StartInit(gears));
    }

    /// <summary>
    /// Same as the array overload, for the list form of the gear data.
    /// </summary>
    public void Init(int nCharacterIdx, List<EquippedHeroGear> gears)
    {
        this.m_nCharIdx = nCharacterIdx;
        base.StartCoroutine(this.StartInit(gears));
    }

    /// <summary>
    /// Checks slots 6, 8, 9, 10 and 11 in that order. For each slot no gear entry names, it starts
    /// the default load and waits one frame before the next check, so the loads start in separate
    /// frames. gears must not be null, since IsGearSlot reads its length.
    /// </summary>
    private IEnumerator StartInit(PDAccountHeroGear[] gears)
    {
        if (!this.IsGearSlot(gears, 6))
        {
            this.ChangeEquipment(6, 0, 0);
            yield return null;
        }
        if (!this.IsGearSlot(gears, 8))
        {
            this.ChangeEquipment(8, 8000, 0);
            yield return null;
        }
        if (!this.IsGearSlot(gears, 9))
        {
            this.ChangeEquipment(9, 9000, 0);
            yield return null;
        }
        if (!this.IsGearSlot(gears, 10))
        {
            this.ChangeEquipment(10, 10000, 0);
            yield return null;
        }
        if (!this.IsGearSlot(gears, 11))
        {
            this.ChangeEquipment(11, 11000, 0);
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// List version of the same frame-spaced default filling; slot ids come from
    /// EquippedHeroGear.SlotId.
    /// </summary>
    private IEnumerator StartInit(List<EquippedHeroGear> gears)
    {
        if (!this.IsGearSlot(gears, 6))
        {
            this.ChangeEquipment(6, 0, 0);
            yield return null;
        }
        if (!this.IsGearSlot(gears, 8))
        {
            this.ChangeEquipment(8, 8000, 0);
            yield return null;
        }
        if (!this.IsGearSlot(gears, 9))
        {
            this.ChangeEquipment(9, 9000, 0);
            yield return null;
        }
        if (!this.IsGearSlot(gears, 10))
        {
            this.ChangeEquipment(10, 10000, 0);
            yield return null;
        }
        if (!this.IsGearSlot(gears, 11))
        {
            this.ChangeEquipment(11, 11000, 0);
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// Returns without loading for slots below 6 and for gear ids from 15000 to 15999. A zero id
    /// becomes a default: slot times 1000, except slots 6, 13 and 14, which keep 0, and slot 12,
    /// which becomes 15000. Example: (9, 0) loads asset 9000, and (12, 0) loads 15000 because the
    /// range check runs before the default is chosen.
    /// </summary>
    public void ChangeEquipment(int nSlotId, int nGearId, int nEnchantLevel = 0)
    {
        if (nSlotId < 6 || nGearId / 1000 == 15)
        {
            return;
        }
        if (nGearId == 0)
        {
            nGearId += nSlotId * 1000;
            if (nSlotId == 13 || nSlotId == 14 || nSlotId == 6)
            {
                nGearId = 0;
            }
            if (nSlotId == 12)
            {
                nGearId = 15000;
            }
        }
        // The asset arrives in a later frame; if two loads for one slot overlap, the one that
        // completes last stays equipped.
        this.LoadBundleAssetAsync(nSlotId, nGearId, nEnchantLevel);
    }

    public void LoadBundleAssetAsync(int nPart, int nGearId, int nEnchantLevel)
    {
        base.StartCoroutine(this.StartLoadBundleAssetAsync(nPart, nGearId, nEnchantLevel));
    }

    /// <summary>
    /// Loads the prefab named by the gear id from the character's equip_ bundle in Config's
    /// dictionary, waits for the request, then passes the asset, null when the name is not found,
    /// to SetEquipment.
    /// </summary>
    public IEnumerator StartLoadBundleAssetAsync(int nPart, int nGearId, int nEnchantLevel)
    {
        AssetBundleRequest req = Config.instance.GetAssetBundleFromDic("equip_" + this.m_nCharIdx.ToString()).LoadAssetAsync(nGearId.ToString());
        yield return req;
        this.SetEquipment((GameObject)req.asset, nPart, nGearId, nEnchantLevel);
        yield break;
    }

    /// <summary>
    /// When gears is given, slots 6 and 7 are re-equipped from it, with the default weapon if slot
    /// 6 is absent. These loads are asynchronous and land after m_nCostumeId is updated below;
    /// SetEquipment accepts them anyway because they are weapon and shield.
    /// </summary>
    public void SetCostume(int nCostumeId, List<EquippedHeroGear> gears = null)
    {
        if (gears != null)
        {
            EquippedHeroGear gear = null;
            bool bInitWeapon = false;
            for (int i = 0; i < gears.Count; i++)
            {
                gear = gears[i];
                if (gear.SlotId == 6)
                {
                    this.ChangeEquipment(gear.SlotId, gear.HeroGear.GearId, gear.HeroGear.EnchantLevel);
                    bInitWeapon = true;
                }
                if (gear.SlotId == 7)
                {
                    this.ChangeEquipment(gear.SlotId, gear.HeroGear.GearId, gear.HeroGear.EnchantLevel);
                }
            }
            if (!bInitWeapon)
            {
                this.ChangeEquipment(6, 0, 0);
            }
        }
        // A costume is already shown and a different id is asked for: unbind and destroy the old
        // outfit, then load, instantiate and bind the new one. The armor is still hidden from the
        // first costume, and the same id with an outfit present only keeps the id.
        if (this.m_objWear != null && this.m_nCostumeId != nCostumeId)
        {
            this.RemoveEquipment(14);
            UnityEngine.Object.Destroy(this.m_objWear);
            this.m_objWear = Config.instance.LoadBundleAsset<GameObject>("costume", nCostumeId.ToString());
            this.m_objWear = (GameObject)UnityEngine.Object.Instantiate(this.m_objWear, base.transform.position, Quaternion.identity);
            this.m_objWear.transform.parent = this.m_trnfChar;
            this.AddEquipment(14, 0);
        }
        else if (this.m_objWear == null)
        {
            // First costume: unbind slots 8 to 11 and drop their records. RemoveEquipment shows
            // each template again, so the SetActive(false) calls below are needed to keep the
            // armor hidden under the outfit.
            for (int j = 8; j < 12; j++)
            {
                if (this.FindPart(j) != null)
                {
                    this.RemoveEquipment(j);
                    this.m_partList.Remove(this.FindPart(j));
                }
            }
            if (this.m_objHead)
            {
                this.m_objHead.SetActive(false);
            }
            if (this.m_objBody)
            {
                this.m_objBody.SetActive(false);
            }
            if (this.m_objArm)
            {
                this.m_objArm.SetActive(false);
            }
            if (this.m_objFoot)
            {
                this.m_objFoot.SetActive(false);
            }
            // Loaded synchronously from the costume bundle by id, then replaced by its instance.
            this.m_objWear = Config.instance.LoadBundleAsset<GameObject>("costume", nCostumeId.ToString());
            this.m_objWear = (GameObject)UnityEngine.Object.Instantiate(this.m_objWear, base.transform.position, Quaternion.identity);
            this.m_objWear.transform.parent = this.m_trnfChar;
            // SetEquipmentMaterial has no case for slot 14, so binding the outfit changes no
            // material whatever m_nCostumeId holds at this point.
            this.AddEquipment(14, 0);
        }
        // Stored last; from here on SetEquipment drops armor loads that arrive while the costume
        // is on.
        this.m_nCostumeId = nCostumeId;
    }

    /// <summary>
    /// Armor slots are not reloaded here; SetEquipment accepts them again once the id is 0. Destroy
    /// takes effect at frame end, after which Unity's null check treats m_objWear as null, so the
    /// next SetCostume takes the first-costume branch.
    /// </summary>
    public void RemoveCostume()
    {
        this.m_nCostumeId = 0;
        this.RemoveEquipment(14);
        if (this.m_objWear)
        {
            UnityEngine.Object.Destroy(this.m_objWear);
        }
    }

    /// <summary>
    /// Completes an asynchronous load. While a costume is on, armor slots are dropped before any
    /// state changes. For slots 6 to 11, the old template is destroyed and the prefab is
    /// instantiated at the character's position under m_trnfChar.
    /// </summary>
    public void SetEquipment(GameObject part, int nPart, int nGearId, int nEnchantLevel)
    {
        if (this.m_nCostumeId != 0 && nPart != 6 && nPart != 7)
        {
            return;
        }
        // An existing record means a bound copy may exist: RemoveEquipment destroys it and shows
        // the old template, which the switch then destroys.
        if (this.FindPart(nPart) != null)
        {
            this.RemoveEquipment(nPart);
            this.m_partList.Remove(this.FindPart(nPart));
        }
        // Added before the null checks below, so a missing prefab still leaves a record, and the
        // next equip for the slot removes that record first.
        this.m_partList.Add(new CPartVO(nPart, nGearId, nEnchantLevel));
        switch (nPart)
        {
            case 6:
                UnityEngine.Object.Destroy(this.m_objWeapon);
                this.m_objWeapon = part;
                // Null asset: the old weapon is gone and nothing is bound, but the new record
                // stays; the other slots behave the same.
                if (this.m_objWeapon == null)
                {
                    return;
                }
                this.m_objWeapon = (GameObject)UnityEngine.Object.Instantiate(this.m_objWeapon, base.transform.position, Quaternion.identity);
                this.m_objWeapon.transform.parent = this.m_trnfChar;
                break;
            case 7:
                UnityEngine.Object.Destroy(this.m_objShield);
                this.m_objShield = part;
                if (this.m_objShield == null)
                {
                    return;
                }
                this.m_objShield = (GameObject)UnityEngine.Object.Instantiate(this.m_objShield, base.transform.position, Quaternion.identity);
                this.m_objShield.transform.parent = this.m_trnfChar;
                break;
            case 8:
                UnityEngine.Object.Destroy(this.m_objHead);
                this.m_objHead = part;
                if (this.m_objHead == null)
                {
                    return;
                }
                this.m_objHead = (GameObject)UnityEngine.Object.Instantiate(this.m_objHead, base.transform.position, Quaternion.identity);
                this.m_objHead.transform.parent = this.m_trnfChar;
                break;
            case 9:
                UnityEngine.Object.Destroy(this.m_objBody);
                this.m_objBody = part;
                if (this.m_objBody == null)
                {
                    return;
                }
                this.m_objBody = (GameObject)UnityEngine.Object.Instantiate(this.m_objBody, base.transform.position, Quaternion.identity);
                this.m_objBody.transform.parent = this.m_trnfChar;
                break;
            case 10:
                UnityEngine.Object.Destroy(this.m_objArm);
                this.m_objArm = part;
                if (this.m_objArm == null)
                {
                    return;
                }
                this.m_objArm = (GameObject)UnityEngine.Object.Instantiate(this.m_objArm, base.transform.position, Quaternion.identity);
                this.m_objArm.transform.parent = this.m_trnfChar;
                break;
            case 11:
                UnityEngine.Object.Destroy(this.m_objFoot);
                this.m_objFoot = part;
                if (this.m_objFoot == null)
                {
                    return;
                }
                this.m_objFoot = (GameObject)UnityEngine.Object.Instantiate(this.m_objFoot, base.transform.position, Quaternion.identity);
                this.m_objFoot.transform.parent = this.m_trnfChar;
                break;
            // Hat slot: a nonzero id unbinds and hides the head, then loads the hat from Resources
            // rather than using the passed asset. An id of 0 removes the hat and rebinds the head
            // at enchant level 0 before returning. Either way a head template must exist.
            case 13:
                if (nGearId != 0)
                {
                    this.RemoveEquipment(8);
                    this.m_objHead.SetActive(false);
                    UnityEngine.Object.Destroy(this.m_objHat);
                    this.m_objHat = (Resources.Load("Costume/" + this.m_nCharIdx+"/"+nGearId) as GameObject);
                    if (this.m_objHat == null)
                    {
                        return;
                    }
                    this.m_objHat = (GameObject)UnityEngine.Object.Instantiate(this.m_objHat, base.transform.position, Quaternion.identity);
                    this.m_objHat.transform.parent = this.m_trnfChar;
                }
                else
                {
                    UnityEngine.Object.Destroy(this.m_objHat);
                    this.m_objHead.SetActive(true);
                    this.AddEquipment(8, 0);
                    return;
                }
                break;
            // Outfit slot, the same swap for body, arm and foot: a nonzero id loads the outfit
            // from Resources, and 0 destroys it and rebinds all three at level 0. All three
            // templates must exist.
            case 14:
                if (nGearId != 0)
                {
                    this.RemoveEquipment(9);
                    this.RemoveEquipment(10);
                    this.RemoveEquipment(11);
                    this.m_objBody.SetActive(false);
                    this.m_objArm.SetActive(false);
                    this.m_objFoot.SetActive(false);
                    this.m_objWear = (Resources.Load("Costume/" + this.m_nCharIdx + "/" + nGearId) as GameObject);
                    if (this.m_objWear == null)
                    {
                        return;
                    }
                    this.m_objWear = (GameObject)UnityEngine.Object.Instantiate(this.m_objWear, base.transform.position, Quaternion.identity);
                    this.m_objWear.transform.parent = this.m_trnfChar;
                }
                else
                {
                    UnityEngine.Object.Destroy(this.m_objWear);
                    this.m_objBody.SetActive(true);
                    this.m_objArm.SetActive(true);
                    this.m_objFoot.SetActive(true);
                    this.AddEquipment(9, 0);
                    this.AddEquipment(10, 0);
                    this.AddEquipment(11, 0);
                    return;
                }
                break;
            // Slot 12 and any other slot stop here with only the record changed; nothing is bound
            // and GameUI is not told.
            default:
                return;
        }
        // Example: gear 6003 has thousands part 6, which is even, so the index is 1; gear 7003
        // gives 7, odd, so 0; gear 0 gives 0.
        if (nPart == 6)
        {
            this.m_nWeaponIdx = ((nGearId != 0 && nGearId / 1000 % 2 == 0) ? 1 : 0);
        }
        // Rebinds the new template's mesh to the skeleton and applies the enchant material; for
        // slots 13 and 14 this binds the hat or outfit.
        this.AddEquipment(nPart, nEnchantLevel);
        // Exactly one of first and second is set true and change is raised; the Animator must be
        // on this object.
        if (nPart == 6)
        {
            CPlayerObject player = base.GetComponent<CPlayerObject>();
            Animator animator = base.GetComponent<Animator>();
            bool bFirst = this.m_nWeaponIdx == 0;
            animator.SetBool("first", bFirst);
            animator.SetBool("second", !bFirst);
            animator.SetBool("change", true);
            if (player != null)
            {
                player.WeaponIndex = this.m_nWeaponIdx;
            }
        }
        // Signals the end of the switch to a scene object named GameUI, when one exists.
        if (GameObject.Find("GameUI") != null)
        {
            GameUI gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
            gameUI.EquipSwichingEnd = true;
        }
    }

    /// <summary>
    /// Takes the first SkinnedMeshRenderer under the slot's template, builds a copy bound to the
    /// character's bones, puts it on m_sLayerName and hides the template. With no skinned renderer
    /// it returns before the material step. Unknown slots go straight to SetEquipmentMaterial. The
    /// template for a known slot must exist.
    /// </summary>
    public void AddEquipment(int nPart, int nEnchantLevel)
    {
        SkinnedMeshRenderer skinnedMeshRenderer = null;
        switch (nPart)
        {
            case 6:
                skinnedMeshRenderer = this.m_objWeapon.GetComponentInChildren<SkinnedMeshRenderer>();
                if (skinnedMeshRenderer == null)
                {
                    return;
                }
                // The earlier Mesh reference is overwritten without being destroyed, so any copy
                // from an earlier bind has to be removed with RemoveEquipment beforehand.
                this.m_objWeaponMesh = this.ProcessBonedObject(skinnedMeshRenderer, null);
                this.m_objWeaponMesh.layer = LayerMask.NameToLayer(this.m_sLayerName);
                this.m_objWeapon.SetActive(false);
                break;
            case 7:
                skinnedMeshRenderer = this.m_objShield.GetComponentInChildren<SkinnedMeshRenderer>();
                if (skinnedMeshRenderer == null)
                {
                    return;
                }
                this.m_objShieldMesh = this.ProcessBonedObject(skinnedMeshRenderer, null);
                this.m_objShieldMesh.layer = LayerMask.NameToLayer(this.m_sLayerName);
                this.m_objShield.SetActive(false);
                break;
            case 8:
                skinnedMeshRenderer = this.m_objHead.GetComponentInChildren<SkinnedMeshRenderer>();
                if (skinnedMeshRenderer == null)
                {
                    return;
                }
                this.m_objHeadMesh = this.ProcessBonedObject(skinnedMeshRenderer, null);
                this.m_objHeadMesh.layer = LayerMask.NameToLayer(this.m_sLayerName);
                this.m_objHead.SetActive(false);
                break;
            case 9:
                skinnedMeshRenderer = this.m_objBody.GetComponentInChildren<SkinnedMeshRenderer>();
                if (skinnedMeshRenderer == null)
                {
                    return;
                }
                this.m_objBodyMesh = this.ProcessBonedObject(skinnedMeshRenderer, null);
                this.m_objBodyMesh.layer = LayerMask.NameToLayer(this.m_sLayerName);
                this.m_objBody.SetActive(false);
                break;
            case 10:
                skinnedMeshRenderer = this.m_objArm.GetComponentInChildren<SkinnedMeshRenderer>();
                if (skinnedMeshRenderer == null)
                {
                    return;
                }
                this.m_objArmMesh = this.ProcessBonedObject(skinnedMeshRenderer, null);
                this.m_objArmMesh.layer = LayerMask.NameToLayer(this.m_sLayerName);
                this.m_objArm.SetActive(false);
                break;
            case 11:
                skinnedMeshRenderer = this.m_objFoot.GetComponentInChildren<SkinnedMeshRenderer>();
                if (skinnedMeshRenderer == null)
                {
                    return;
                }
                this.m_objFootMesh = this.ProcessBonedObject(skinnedMeshRenderer, null);
                this.m_objFootMesh.layer = LayerMask.NameToLayer(this.m_sLayerName);
                this.m_objFoot.SetActive(false);
                break;
            case 13:
                skinnedMeshRenderer = this.m_objHat.GetComponentInChildren<SkinnedMeshRenderer>();
                if (skinnedMeshRenderer == null)
                {
                    return;
                }
                this.m_objHatMesh = this.ProcessBonedObject(skinnedMeshRenderer, null);
                this.m_objHatMesh.layer = LayerMask.NameToLayer(this.m_sLayerName);
                this.m_objHat.SetActive(false);
                break;
            case 14:
                skinnedMeshRenderer = this.m_objWear.GetComponentInChildren<SkinnedMeshRenderer>();
                if (skinnedMeshRenderer == null)
                {
                    return;
                }
                this.m_objWearMesh = this.ProcessBonedObject(skinnedMeshRenderer, null);
                this.m_objWearMesh.layer = LayerMask.NameToLayer(this.m_sLayerName);
                this.m_objWear.SetActive(false);
                break;
        }
        // Runs for every slot whose template had a renderer, including 13 and 14, though
        // SetEquipmentMaterial only swaps materials for 6 to 11.
        this.SetEquipmentMaterial(nPart, nEnchantLevel);
    }

    /// <summary>
    /// Undoes AddEquipment for one slot: destroys the bound copy and shows the template again. The
    /// record in m_partList stays for the caller to remove.
    /// </summary>
    public void RemoveEquipment(int nPart)
    {
        switch (nPart)
        {
            case 6:
                UnityEngine.Object.Destroy(this.m_objWeaponMesh);
                if (this.m_objWeapon != null)
                {
                    this.m_objWeapon.SetActive(true);
                }
                return;
            case 7:
                // Slot 7 changes nothing unless both the copy and the template exist.
                if (this.m_objShieldMesh == null || this.m_objShield == null)
                {
                    return;
                }
                UnityEngine.Object.Destroy(this.m_objShieldMesh);
                this.m_objShield.SetActive(true);
                return;
            case 8:
                UnityEngine.Object.Destroy(this.m_objHeadMesh);
                if (this.m_objHead != null)
                {
                    this.m_objHead.SetActive(true);
                }
                return;
            case 9:
                UnityEngine.Object.Destroy(this.m_objBodyMesh);
                if (this.m_objBody != null)
                {
                    this.m_objBody.SetActive(true);
                }
                return;
            case 10:
                UnityEngine.Object.Destroy(this.m_objArmMesh);
                if (this.m_objArm != null)
                {
                    this.m_objArm.SetActive(true);
                }
                return;
            case 11:
                UnityEngine.Object.Destroy(this.m_objFootMesh);
                if (this.m_objFoot != null)
                {
                    this.m_objFoot.SetActive(true);
                }
                return;
            case 13:
                UnityEngine.Object.Destroy(this.m_objHatMesh);
                if (this.m_objHat != null)
                {
                    this.m_objHat.SetActive(true);
                }
                return;
            case 14:
                UnityEngine.Object.Destroy(this.m_objWearMesh);
                if (this.m_objWear != null)
                {
                    this.m_objWear.SetActive(true);
                }
                return;
            // Slot 100 destroys the head, arm, body, foot and weapon copies at once but shows only
            // the four armor templates; the weapon template stays hidden.
            case 100:
                UnityEngine.Object.Destroy(this.m_objHeadMesh);
                UnityEngine.Object.Destroy(this.m_objArmMesh);
                UnityEngine.Object.Destroy(this.m_objBodyMesh);
                UnityEngine.Object.Destroy(this.m_objFootMesh);
                UnityEngine.Object.Destroy(this.m_objWeaponMesh);
                if (this.m_objHead != null)
                {
                    this.m_objHead.SetActive(true);
                }
                if (this.m_objArm != null)
                {
                    this.m_objArm.SetActive(true);
                }
                if (this.m_objBody != null)
                {
                    this.m_objBody.SetActive(true);
                }
                if (this.m_objFoot != null)
                {
                    this.m_objFoot.SetActive(true);
                }
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Creates an empty object under m_trnfChar with a new SkinnedMeshRenderer and maps each source
    /// bone to the same-named transform under the skin root: CPlayerObject.SkinCharacter if
    /// present, otherwise this object. A bone name with no match leaves a null entry, and a
    /// PartBone supplies the bones directly instead. Mesh, materials, position and bounds come from
    /// the source, and rootBone is taken as is, not looked up by name.
    /// </summary>
    private GameObject ProcessBonedObject(SkinnedMeshRenderer ThisRenderer, PartBone partBone = null)
    {
        if (ThisRenderer == null)
        {
            Debug.Log("NULL : " + base.gameObject.name);
        }
        GameObject objMesh = new GameObject(ThisRenderer.gameObject.name);
        objMesh.transform.parent = this.m_trnfChar;
        SkinnedMeshRenderer skinnedMeshRenderer = objMesh.AddComponent<SkinnedMeshRenderer>();
        Transform trnfRoot = (!(base.GetComponent<CPlayerObject>() != null)) ? base.transform : base.GetComponent<CPlayerObject>().SkinCharacter;
        if (partBone == null)
        {
            Transform[] trnfBones = new Transform[ThisRenderer.bones.Length];
            for (int i = 0; i < ThisRenderer.bones.Length; i++)
            {
                // One full search per bone, so the cost grows with bone count times rig size.
                trnfBones[i] = this.FindChildByName(ThisRenderer.bones[i].name, trnfRoot);
            }
            skinnedMeshRenderer.bones = trnfBones;
        }
        else
        {
            skinnedMeshRenderer.bones = partBone.Bones;
        }
        skinnedMeshRenderer.sharedMesh = ThisRenderer.sharedMesh;
        skinnedMeshRenderer.materials = ThisRenderer.materials;
        skinnedMeshRenderer.transform.position = ThisRenderer.transform.position;
        skinnedMeshRenderer.localBounds = ThisRenderer.localBounds;
        skinnedMeshRenderer.rootBone = ThisRenderer.rootBone;
        return objMesh;
    }

    /// <summary>
    /// True when any entry's equipped slot id equals nSlotId; a linear scan with an early exit.
    /// </summary>
    public bool IsGearSlot(PDAccountHeroGear[] gears, int nSlotId)
    {
        for (int i = 0; i < gears.Length; i++)
        {
            if (gears[i].equippedGearSlotId == nSlotId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same scan over the list form, using SlotId.
    /// </summary>
    public bool IsGearSlot(List<EquippedHeroGear> gears, int nSlotId)
    {
        for (int i = 0; i < gears.Count; i++)
        {
            if (gears[i].SlotId == nSlotId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Preorder depth-first search: it checks the node itself before its children and returns the
    /// first exact, case-sensitive name match, or null when the subtree has none.
    /// </summary>
    private Transform FindChildByName(string ThisName, Transform ThisGObj)
    {
        if (ThisGObj.name.Equals(ThisName))
        {
            return ThisGObj.transform;
        }
        for (int i = 0; i < ThisGObj.childCount; i++)
        {
            Transform trnfFound = this.FindChildByName(ThisName, ThisGObj.GetChild(i));
            if (trnfFound != null)
            {
                return trnfFound;
            }
        }
        return null;
    }

    /// <summary>
    /// Synchronous load from the given character's equip_ bundle; id 15000 returns null without
    /// loading.
    /// </summary>
    public GameObject GetPartAsset(int nCharacterId, int nGearId)
    {
        if (nGearId == 15000)
        {
            return null;
        }
        GameObject result = Config.instance.LoadBundleAsset<GameObject>("equip_" + nCharacterId.ToString(), nGearId.ToString());
        if (result == null)
        {
            return null;
        }
        return result;
    }

    /// <summary>
    /// First record for the slot, or null.
    /// </summary>
    private CPartVO FindPart(int nSlotNo)
    {
        for (int i = 0; i < this.m_partList.Count; i++)
        {
            if (this.m_partList[i].SlotNo == nSlotNo)
            {
                return this.m_partList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Shows or hides the bound weapon copy and both hand anchors together, so the left-hand anchor
    /// with shield or bow effects follows the weapon as well.
    /// </summary>
    public void SetVisibleWeapon(bool bSet)
    {
        if (this.m_objWeaponMesh != null)
        {
            this.m_objWeaponMesh.gameObject.SetActive(bSet);
        }
        this.SetActiveWeaponEnchantEffect(bSet);
    }

    /// <summary>
    /// Touches only the bound shield copy; its effect anchor is left as is.
    /// </summary>
    public void SetVisibleShield(bool bSet)
    {
        if (this.m_objShieldMesh != null)
        {
            this.m_objShieldMesh.gameObject.SetActive(bSet);
        }
    }

    /// <summary>
    /// True when one record matches both the slot and the gear id.
    /// </summary>
    private bool ExistPart(int nParts, int nGearId)
    {
        for (int i = 0; i < this.m_partList.Count; i++)
        {
            if (this.m_partList[i].SlotNo == nParts && this.m_partList[i].GearId == nGearId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Loads one enchant material from the character's effect_ bundle, named by part prefix plus
    /// level, with _2 added for weapon gear numbers (last three digits) of 8 or more and shield
    /// numbers of 17 or more. Example: weapon gear 6009 at level 11 gives weapon11_2; armor always
    /// uses the plain name. The one-element array replaces every material slot of the renderer.
    /// </summary>
    private Material[] GetEquipmentMaterial(int nRawParts, int nEnchantLevel, int nGearId)
    {
        int nVariant = 0;
        int nGearNo = nGearId % 1000;
        if (nRawParts == 0 && nGearNo >= 8)
        {
            nVariant = 1;
        }
        else if (nRawParts == 1 && nGearNo >= 17)
        {
            nVariant = 1;
        }
        Material[] materials = new Material[1];
        string[] sPartNames = new string[]
        {
                "weapon",
                "shield",
                "armor"
        };
        if (nVariant == 0)
        {
            materials[0] = Config.instance.LoadBundleAsset<Material>("effect_" + this.m_nCharIdx, sPartNames[nRawParts] + nEnchantLevel);
        }
        else
        {
            materials[0] = Config.instance.LoadBundleAsset<Material>("effect_" + this.m_nCharIdx, sPartNames[nRawParts] + nEnchantLevel + "_2");
        }
        return materials;
    }

    /// <summary>
    /// Stops the upper effect for a body below level 15 and replays weapon or shield effects. It
    /// then checks the stored level against the new one and swaps the material to the one for the
    /// level's band.
    /// </summary>
    public void SetEquipmentMaterial(int nPart, int nEnchantLevel)
    {
        if (this.m_nCostumeId != 0 && nPart != 6 && nPart != 7)
        {
            return;
        }
        // Band lower bounds: the level is floored to 0, 7, 9, 11, 13 or 15 before the material is
        // chosen.
        int[] sectorArray = new int[]
        {
                0,
                7,
                9,
                11,
                13,
                15
        };
        CPartVO cpartVO = this.FindPart(nPart);
        CPlayerObject player = base.GetComponent<CPlayerObject>();
        // Without a CPlayerObject, the upper effect is the first child of pos_fx1, which the end
        // of this method creates.
        if (nPart == 9 && nEnchantLevel != 15)
        {
            if (player != null)
            {
                player.StopDurationEffect("mflyff_UpperFX");
            }
            else
            {
                Transform trnfEffPos = this.m_trnfChar.Find("Bip01/Bip01 Pelvis/Bip01 Spine/pos_fx1");
                if (trnfEffPos.childCount > 0)
                {
                    UnityEngine.Object.Destroy(trnfEffPos.GetChild(0).gameObject);
                }
            }
        }
        // Effects play before the level checks, so they refresh even when the material is left
        // unchanged.
        if (nPart == 6 || nPart == 7)
        {
            Transform trnfEnchantEff = null;
            if (player != null)
            {
                trnfEnchantEff = player.PlayWeaponEnchantEffect(nPart, nEnchantLevel);
            }
            else
            {
                this.PlayWeaponEnchantEffect(nPart, nEnchantLevel);
            }
            if (trnfEnchantEff != null)
            {
                EditorShaderFixer.FixEditorShader(trnfEnchantEff.gameObject);
            }
        }
        // With a record: above 15 nothing changes; if both the stored and new levels are below 7,
        // the prefab's own material stays; a rise to an even level or a drop to an odd level is
        // ignored; otherwise the new level is stored. From SetEquipment the record was just made
        // with the same level, so only the first two tests can stop it: level 4 stops, level 9
        // passes.
        if (cpartVO != null)
        {
            int enchantLevel = cpartVO.EnchantLevel;
            if (nEnchantLevel > sectorArray[sectorArray.Length - 1])
            {
                return;
            }
            if (enchantLevel < sectorArray[1] && nEnchantLevel < sectorArray[1])
            {
                return;
            }
            // Example: stored 9 and new 10 stops; stored 10 and new 9 also stops; stored 9 and new
            // 0 passes and stores 0.
            if (nEnchantLevel - enchantLevel > 0 && nEnchantLevel % 2 == 0)
            {
                return;
            }
            if (nEnchantLevel - enchantLevel < 0 && nEnchantLevel % 2 == 1)
            {
                return;
            }
            cpartVO.EnchantLevel = nEnchantLevel;
        }
        // Floors into a band: 12 becomes 11, 8 becomes 7 and 3 becomes 0. Level 15 matches no band
        // and stays 15; the clamp below only matters when no record exists.
        for (int i = 0; i < sectorArray.Length - 1; i++)
        {
            if (nEnchantLevel >= sectorArray[i] && nEnchantLevel < sectorArray[i + 1])
            {
                nEnchantLevel = sectorArray[i];
                break;
            }
        }
        if (nEnchantLevel > sectorArray[sectorArray.Length - 1])
        {
            nEnchantLevel = sectorArray[sectorArray.Length - 1];
        }
        // Weapon and shield use their own prefixes, while head, body, arm and foot share the armor
        // materials. Each case reads cpartVO.GearId, so these slots need a record.
        switch (nPart)
        {
            case 6:
                this.m_objWeaponMesh.GetComponent<SkinnedMeshRenderer>().materials = this.GetEquipmentMaterial(0, nEnchantLevel, cpartVO.GearId);
                break;
            case 7:
                this.m_objShieldMesh.GetComponent<SkinnedMeshRenderer>().materials = this.GetEquipmentMaterial(1, nEnchantLevel, cpartVO.GearId);
                break;
            case 8:
                this.m_objHeadMesh.GetComponent<SkinnedMeshRenderer>().materials = this.GetEquipmentMaterial(2, nEnchantLevel, cpartVO.GearId);
                break;
            case 10:
                this.m_objArmMesh.GetComponent<SkinnedMeshRenderer>().materials = this.GetEquipmentMaterial(2, nEnchantLevel, cpartVO.GearId);
                break;
            case 9:
                this.m_objBodyMesh.GetComponent<SkinnedMeshRenderer>().materials = this.GetEquipmentMaterial(2, nEnchantLevel, cpartVO.GearId);
                break;
            case 11:
                this.m_objFootMesh.GetComponent<SkinnedMeshRenderer>().materials = this.GetEquipmentMaterial(2, nEnchantLevel, cpartVO.GearId);
                break;
        }
        // A body at 15 adds the upper effect; without a CPlayerObject it is created once under
        // pos_fx1 and left alone if a child is already there.
        if (nPart == 9 && nEnchantLevel == 15)
        {
            if (player != null)
            {
                player.PlayUpperEffect();
            }
            else
            {
                Transform trnfEffPos = this.m_trnfChar.Find("Bip01/Bip01 Pelvis/Bip01 Spine/pos_fx1");
                if (trnfEffPos.childCount == 0)
                {
                    Transform trnfUpperEff = UnityEngine.Object.Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("effect_common", "mflyff_UpperFX")).transform;
                    trnfUpperEff.position = trnfEffPos.position;
                    trnfUpperEff.SetParent(trnfEffPos);
                }
            }
        }
    }

    /// <summary>
    /// Makes wfx_a and wfx_spark emit from the SkinnedMeshRenderer on the effect's parent, and sets
    /// wfx_a's rate from a table keyed by character index times 100, plus slot times 10, plus
    /// weapon index. Example: character 1, slot 6, index 1 gives key 161 and rate 170; a key not in
    /// the table uses 150. The parent is then switched off and on again.
    /// </summary>
    public void SetWeaponEffect(int nSlotId, Transform trnfEffect)
    {
        int nKey = this.m_nCharIdx * 100 + nSlotId * 10 + this.m_nWeaponIdx;
        Dictionary<int, float> dicRate = new Dictionary<int, float>();
        dicRate.Clear();
        dicRate.Add(160, 65f);
        dicRate.Add(161, 170f);
        dicRate.Add(170, 30f);
        dicRate.Add(260, 170f);
        dicRate.Add(261, 130f);
        dicRate.Add(360, 100f);
        dicRate.Add(361, 170f);
        dicRate.Add(370, 25f);
        float fRate = (!dicRate.ContainsKey(nKey)) ? 150f : dicRate[nKey];
        ParticleSystem particleA = trnfEffect.Find("wfx_a").GetComponent<ParticleSystem>();
        ParticleSystem particleSpark = trnfEffect.Find("wfx_spark").GetComponent<ParticleSystem>();
        // The module structs write through to the particle system, so setting fields on these
        // copies is enough.
        ParticleSystem.ShapeModule shape = particleA.shape;
        shape.enabled = true;
        shape.shapeType = ParticleSystemShapeType.SkinnedMeshRenderer;
        shape.skinnedMeshRenderer = trnfEffect.parent.GetComponent<SkinnedMeshRenderer>();
        shape = particleSpark.shape;
        shape.enabled = true;
        shape.shapeType = ParticleSystemShapeType.SkinnedMeshRenderer;
        shape.skinnedMeshRenderer = trnfEffect.parent.GetComponent<SkinnedMeshRenderer>();
        ParticleSystem.EmissionModule emission = particleA.emission;
        emission.enabled = true;
        emission.type = ParticleSystemEmissionType.Time;
        emission.rate = new ParticleSystem.MinMaxCurve(fRate);
        trnfEffect.parent.gameObject.SetActive(false);
        trnfEffect.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows or hides both hand anchors along with every effect under them.
    /// </summary>
    public void SetActiveWeaponEnchantEffect(bool bActive)
    {
        this.m_trnfWeponbox1.gameObject.SetActive(bActive);
        this.m_trnfWeponbox2.gameObject.SetActive(bActive);
    }

    /// <summary>
    /// Recomputes the weapon index from the recorded gear for nSlotId with the same even-thousands
    /// rule as m_nWeaponIdx. Old effects are cleared first, and nothing new is made below level 11.
    /// Otherwise the kind, anchor, local offset and rotation depend on the character index and the
    /// weapon index.
    /// </summary>
    public void PlayWeaponEnchantEffect(int nSlotId, int nEnchantLevel)
    {
        int nWeaponIdx = (this.GetGearid(nSlotId) != 0 && this.GetGearid(nSlotId) / 1000 % 2 == 0) ? 1 : 0;
        int[] sectorArray = new int[]
        {
                11,
                13,
                15
        };
        Transform trnfBox = this.m_trnfWeponbox1;
        string strKind = string.Empty;
        Vector3 localPosition = new Vector3(0f, 0f, 0f);
        Vector3 eulerAngles = new Vector3(0f, 0f, 0f);
        // Destroy is deferred to frame end, so childCount stays fixed while these loops walk the
        // children by index.
        if (nSlotId != 7 && this.m_trnfWeponbox1.childCount > 0)
        {
            for (int i = 0; i < this.m_trnfWeponbox1.childCount; i++)
            {
                UnityEngine.Object.Destroy(this.m_trnfWeponbox1.GetChild(i).gameObject);
            }
        }
        // The left anchor is cleared for shields and for pairs whose effect may sit there;
        // character 2 clears it for either weapon index.
        if (nSlotId == 7 || (this.m_nCharIdx == 1 && nWeaponIdx == 1) || (this.m_nCharIdx == 2 && nWeaponIdx == 0) || (this.m_nCharIdx == 2 && nWeaponIdx == 1) || (this.m_nCharIdx == 3 && nWeaponIdx == 1))
        {
            if (this.m_trnfWeponbox2.childCount > 0)
            {
                for (int j = 0; j < this.m_trnfWeponbox2.childCount; j++)
                {
                    UnityEngine.Object.Destroy(this.m_trnfWeponbox2.GetChild(j).gameObject);
                }
            }
        }
        if (nEnchantLevel < 11)
        {
            return;
        }
        // Shield uses shield on the left anchor. Character 1 index 0, character 2 index 1 and
        // character 3 index 0 use swd on the right anchor with their own offsets; characters 1 and
        // 3 at index 1 use axi; character 2 index 0 uses bow on the left anchor.
        if (nSlotId == 7)
        {
            strKind = "shield";
            trnfBox = this.m_trnfWeponbox2;
        }
        else if ((this.m_nCharIdx == 1 && nWeaponIdx == 0) || (this.m_nCharIdx == 2 && nWeaponIdx == 1) || (this.m_nCharIdx == 3 && nWeaponIdx == 0))
        {
            strKind = "swd";
            if (this.m_nCharIdx == 1 && nWeaponIdx == 0)
            {
                eulerAngles = new Vector3(90f, 0f, 0f);
            }
            else if (this.m_nCharIdx == 2 && nWeaponIdx == 1)
            {
                localPosition = new Vector3(0f, 0f, -0.35f);
                eulerAngles = new Vector3(90f, 5f, 0f);
            }
            else
            {
                localPosition = new Vector3(0f, 0f, -0.2f);
                eulerAngles = new Vector3(90f, 0f, 0f);
            }
        }
        else if ((this.m_nCharIdx == 1 && nWeaponIdx == 1) || (this.m_nCharIdx == 3 && nWeaponIdx == 1))
        {
            strKind = "axi";
            if (this.m_nCharIdx == 3 && nWeaponIdx == 1)
            {
                localPosition = new Vector3(0f, 0f, -0.45f);
            }
            eulerAngles = new Vector3(90f, 0f, 0f);
        }
        else if (this.m_nCharIdx == 2 && nWeaponIdx == 0)
        {
            strKind = "bow";
            trnfBox = this.m_trnfWeponbox2;
        }
        // Only 11, 13 and 15 are effect levels here: 12 uses 11 and 14 uses 13. Example: character
        // 2, index 0 at level 14 loads wfx_bow_13 from effect_common onto the left anchor.
        if (nEnchantLevel >= sectorArray[0])
        {
            if (nEnchantLevel == 12)
            {
                nEnchantLevel = 11;
            }
            if (nEnchantLevel == 14)
            {
                nEnchantLevel = 13;
            }
            GameObject objEffect = Config.instance.LoadBundleAsset<GameObject>("effect_common", "wfx_" + strKind + "_" + nEnchantLevel);
            Transform trnfEff = UnityEngine.Object.Instantiate<GameObject>(objEffect).transform;
            // Placed at the anchor and parented, then given the pair's local offset and rotation,
            // which replace the world placement.
            trnfEff.transform.position = trnfBox.position;
            trnfEff.SetParent(trnfBox);
            trnfEff.transform.localPosition = localPosition;
            trnfEff.transform.localRotation = Quaternion.Euler(eulerAngles);
        }
    }

    /// <summary>
    /// Transform of the bound copy for slots 6 to 11, or null for any other slot; the copy for the
    /// slot must exist.
    /// </summary>
    public Transform GetMeshObject(int nSlotId)
    {
        switch (nSlotId)
        {
            case 6:
                return this.m_objWeaponMesh.transform;
            case 7:
                return this.m_objShieldMesh.transform;
            case 8:
                return this.m_objHeadMesh.transform;
            case 9:
                return this.m_objBodyMesh.transform;
            case 10:
                return this.m_objArmMesh.transform;
            case 11:
                return this.m_objFootMesh.transform;
            default:
                return null;
        }
    }

    /// <summary>
    /// Recorded gear id for the slot, or 0 with no record; a default such as 8000 comes back as is.
    /// </summary>
    public int GetGearid(int nSlotId)
    {
        CPartVO cpartVO = this.m_partList.Find((CPartVO a) => a.SlotNo == nSlotId);
        if (cpartVO == null)
        {
            return 0;
        }
        return cpartVO.GearId;
    }

    /// <summary>
    /// A tier of -1 keeps the stored tier, and a stored tier of 0 returns false after killing any
    /// current mount. Flying removes the mount. Otherwise the method loads Mount_Tier plus a
    /// two-digit tier from the Resources Mount folder, so tier 3 gives Mount_Tier03, and attaches
    /// it to the spine anchor. It returns true whenever the tier is nonzero.
    /// </summary>
    public bool SetBroom(bool bFlying, int nMountTierId = -1)
    {
        if (this.m_vehBroomObject != null)
        {
            this.m_vehBroomObject.Kill();
        }
        if (nMountTierId != -1)
        {
            this.m_nMountTierId = nMountTierId;
        }
        int nTier = this.m_nMountTierId;
        if (nTier == 0)
        {
            return false;
        }
        if (bFlying)
        {
            if (this.m_vehBroomObject != null)
            {
                this.m_vehBroomObject.Kill();
                this.m_vehBroomObject = null;
            }
        }
        else
        {
            this.m_objBroom = (Resources.Load<GameObject>("Mount/Mount_Tier" + nTier.ToString("00")));
            Transform trnfMount = UnityEngine.Object.Instantiate<GameObject>(this.m_objBroom).transform;
            // The mount's Animator is disabled, so it does not play while attached.
            trnfMount.GetComponent<Animator>().enabled = false;
            this.m_vehBroomObject = trnfMount.GetComponent<CVehicleObject>();
            Transform[] trnfChildren = this.m_vehBroomObject.GetComponentsInChildren<Transform>();
            foreach (Transform trnfChild in trnfChildren)
            {
                trnfChild.gameObject.layer = LayerMask.NameToLayer("Player");
            }
            trnfMount.SetParent(this.m_trnfBroom);
            trnfMount.localPosition = Vector3.zero;
            trnfMount.localEulerAngles = Vector3.zero;
            // Scale by tier: 1 and 2 give 0.45, 3 gives 0.5, 4 gives 0.55, 5 gives 0.6, and tiers
            // above 6 get 0.7.
            if (nTier == 1 || nTier == 2)
            {
                trnfMount.localScale = new Vector3(0.45f, 0.45f, 0.45f);
            }
            else if (nTier == 3)
            {
                trnfMount.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            }
            else if (nTier == 4)
            {
                trnfMount.localScale = new Vector3(0.55f, 0.55f, 0.55f);
            }
            else if (nTier == 5)
            {
                trnfMount.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            else if (nTier == 6)
            {
                trnfMount.localScale = new Vector3(0.65f, 0.55f, 0.55f);
            }
            else
            {
                trnfMount.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }
        }
        return true;
    }

    /// <summary>
    /// Binds head, arm, body, foot and weapon in one pass and hides their templates. Unlike
    /// AddEquipment(int, int), it needs all five templates to have a skinned renderer, does not
    /// remove earlier copies and sets no enchant material.
    /// </summary>
    public void AddEquipment()
    {
        SkinnedMeshRenderer skinnedMeshRenderer = this.m_objHead.GetComponentInChildren<SkinnedMeshRenderer>();
        this.m_objHeadMesh = this.ProcessBonedObject(skinnedMeshRenderer, null);
        this.m_objHeadMesh.layer = LayerMask.NameToLayer(this.m_sLayerName);
        skinnedMeshRenderer = this.m_objArm.GetComponentInChildren<SkinnedMeshRenderer>();
        this.m_objArmMesh = this.ProcessBonedObject(skinnedMeshRenderer, null);
        this.m_objArmMesh.layer = LayerMask.NameToLayer(this.m_sLayerName);
        skinnedMeshRenderer = this.m_objBody.GetComponentInChildren<SkinnedMeshRenderer>();
        this.m_objBodyMesh = this.ProcessBonedObject(skinnedMeshRenderer, null);
        this.m_objBodyMesh.layer = LayerMask.NameToLayer(this.m_sLayerName);
        skinnedMeshRenderer = this.m_objFoot.GetComponentInChildren<SkinnedMeshRenderer>();
        this.m_objFootMesh = this.ProcessBonedObject(skinnedMeshRenderer, null);
        this.m_objFootMesh.layer = LayerMask.NameToLayer(this.m_sLayerName);
        skinnedMeshRenderer = this.m_objWeapon.GetComponentInChildren<SkinnedMeshRenderer>();
        this.m_objWeaponMesh = this.ProcessBonedObject(skinnedMeshRenderer, null);
        this.m_objWeaponMesh.layer = LayerMask.NameToLayer(this.m_sLayerName);
        this.m_objHead.SetActive(false);
        this.m_objArm.SetActive(false);
        this.m_objBody.SetActive(false);
        this.m_objFoot.SetActive(false);
        this.m_objWeapon.SetActive(false);
    }

    /// <summary>
    /// True only when the recorded gear id has nonzero last three digits, so defaults such as 8000
    /// and weapon id 0 count as empty. Example: 8003 is equipped, 8000 is not.
    /// </summary>
    public bool IsEquippedSlot(int nSlotId)
    {
        CPartVO cpartVO = this.m_partList.Find((CPartVO a) => a.SlotNo == nSlotId);
        if (cpartVO == null)
        {
            return false;
        }
        return cpartVO.GearId % 1000 != 0;
    }

    /// <summary>
    /// Returns sBaseName for 0 and sBaseName with _shadow added for any other number.
    /// </summary>
    private string GetNameIndex(string sBaseName, int nNo)
    {
        if (nNo == 0)
        {
            return sBaseName;
        }
        return sBaseName + "_shadow";
    }

    /// <summary>
    /// Synchronous counterpart to ChangeEquipment, with the same zero-id defaults but no slot or
    /// 15000-range check; the load goes through SetEquipment(int, int, int).
    /// </summary>
    public void SetEquipments(int nSlotId, int nGearId, int nEnchantLevel)
    {
        if (nGearId == 0)
        {
            nGearId += nSlotId * 1000;
            if (nSlotId == 13 || nSlotId == 14 || nSlotId == 6)
            {
                nGearId = 0;
            }
            if (nSlotId == 12)
            {
                nGearId = 15000;
            }
        }
        this.SetEquipment(nSlotId, nGearId, nEnchantLevel);
    }

    /// <summary>
    /// Loads the part synchronously through GetPartAsset and binds it. Unlike the asynchronous
    /// path, it unbinds the old copy and replaces the old record, so m_partList keeps one entry
    /// for the slot. A null asset makes Instantiate throw.
    /// </summary>
    public void SetEquipment(int nPart, int nGearId, int nEnchantLevel)
    {
        // Handles only slots 6 to 11; the hat, outfit and slot 12 return with nothing changed, and
        // no costume guard applies here.
        switch (nPart)
        {
            case 6:
                UnityEngine.Object.Destroy(this.m_objWeapon);
                this.m_objWeapon = this.GetPartAsset(this.m_nCharIdx, nGearId);
                this.m_objWeapon = (GameObject)UnityEngine.Object.Instantiate(this.m_objWeapon, base.transform.position, Quaternion.identity);
                this.m_objWeapon.transform.parent = this.m_trnfChar;
                break;
            case 7:
                UnityEngine.Object.Destroy(this.m_objShield);
                this.m_objShield = this.GetPartAsset(this.m_nCharIdx, nGearId);
                this.m_objShield = (GameObject)UnityEngine.Object.Instantiate(this.m_objShield, base.transform.position, Quaternion.identity);
                this.m_objShield.transform.parent = this.m_trnfChar;
                break;
            case 8:
                UnityEngine.Object.Destroy(this.m_objHead);
                this.m_objHead = this.GetPartAsset(this.m_nCharIdx, nGearId);
                this.m_objHead = (GameObject)UnityEngine.Object.Instantiate(this.m_objHead, base.transform.position, Quaternion.identity);
                this.m_objHead.transform.parent = this.m_trnfChar;
                break;
            case 9:
                UnityEngine.Object.Destroy(this.m_objBody);
                this.m_objBody = this.GetPartAsset(this.m_nCharIdx, nGearId);
                this.m_objBody = (GameObject)UnityEngine.Object.Instantiate(this.m_objBody, base.transform.position, Quaternion.identity);
                this.m_objBody.transform.parent = this.m_trnfChar;
                break;
            case 10:
                UnityEngine.Object.Destroy(this.m_objArm);
                this.m_objArm = this.GetPartAsset(this.m_nCharIdx, nGearId);
                this.m_objArm = (GameObject)UnityEngine.Object.Instantiate(this.m_objArm, base.transform.position, Quaternion.identity);
                this.m_objArm.transform.parent = this.m_trnfChar;
                break;
            case 11:
                UnityEngine.Object.Destroy(this.m_objFoot);
                this.m_objFoot = this.GetPartAsset(this.m_nCharIdx, nGearId);
                this.m_objFoot = (GameObject)UnityEngine.Object.Instantiate(this.m_objFoot, base.transform.position, Quaternion.identity);
                this.m_objFoot.transform.parent = this.m_trnfChar;
                break;
            default:
                return;
        }
        // Runs after the new template is instantiated, so the template RemoveEquipment shows is
        // the new one; AddEquipment hides it again.
        if (this.FindPart(nPart) != null)
        {
            this.RemoveEquipment(nPart);
            this.m_partList.Remove(this.FindPart(nPart));
        }
        this.m_partList.Add(new CPartVO(nPart, nGearId, nEnchantLevel));
        if (nPart == 6)
        {
            this.m_nWeaponIdx = ((nGearId != 0 && nGearId / 1000 % 2 == 0) ? 1 : 0);
        }
        this.AddEquipment(nPart, nEnchantLevel);
        // Same animator update as the asynchronous path, but GameUI is not told here.
        if (nPart == 6)
        {
            CPlayerObject player = base.GetComponent<CPlayerObject>();
            Animator animator = base.GetComponent<Animator>();
            bool bFirst = this.m_nWeaponIdx == 0;
            animator.SetBool("first", bFirst);
            animator.SetBool("second", !bFirst);
            animator.SetBool("change", true);
            if (player != null)
            {
                player.WeaponIndex = this.m_nWeaponIdx;
            }
        }
    }

    /// <summary>
    /// Applies an already loaded prefab the way SetEquipment(int, int, int) does, with no costume
    /// guard, no null check and no GameUI notice. The weapon index is set before the record swap,
    /// which does not change the result.
    /// </summary>
    public void OnResGetPartAsset(GameObject part, int nPart, int nGearId, int nEnchantLevel)
    {
        switch (nPart)
        {
            case 6:
                UnityEngine.Object.Destroy(this.m_objWeapon);
                this.m_objWeapon = part;
                this.m_objWeapon = (GameObject)UnityEngine.Object.Instantiate(this.m_objWeapon, base.transform.position, Quaternion.identity);
                this.m_objWeapon.transform.parent = this.m_trnfChar;
                break;
            case 7:
                UnityEngine.Object.Destroy(this.m_objShield);
                this.m_objShield = part;
                this.m_objShield = (GameObject)UnityEngine.Object.Instantiate(this.m_objShield, base.transform.position, Quaternion.identity);
                this.m_objShield.transform.parent = this.m_trnfChar;
                break;
            case 8:
                UnityEngine.Object.Destroy(this.m_objHead);
                this.m_objHead = part;
                this.m_objHead = (GameObject)UnityEngine.Object.Instantiate(this.m_objHead, base.transform.position, Quaternion.identity);
                this.m_objHead.transform.parent = this.m_trnfChar;
                break;
            case 9:
                UnityEngine.Object.Destroy(this.m_objBody);
                this.m_objBody = part;
                this.m_objBody = (GameObject)UnityEngine.Object.Instantiate(this.m_objBody, base.transform.position, Quaternion.identity);
                this.m_objBody.transform.parent = this.m_trnfChar;
                break;
            case 10:
                UnityEngine.Object.Destroy(this.m_objArm);
                this.m_objArm = part;
                this.m_objArm = (GameObject)UnityEngine.Object.Instantiate(this.m_objArm, base.transform.position, Quaternion.identity);
                this.m_objArm.transform.parent = this.m_trnfChar;
                break;
            case 11:
                UnityEngine.Object.Destroy(this.m_objFoot);
                this.m_objFoot = part;
                this.m_objFoot = (GameObject)UnityEngine.Object.Instantiate(this.m_objFoot, base.transform.position, Quaternion.identity);
                this.m_objFoot.transform.parent = this.m_trnfChar;
                break;
            default:
                return;
        }
        if (nPart == 6)
        {
            this.m_nWeaponIdx = ((nGearId != 0 && nGearId / 1000 % 2 == 0) ? 1 : 0);
        }
        if (this.FindPart(nPart) != null)
        {
            this.RemoveEquipment(nPart);
            this.m_partList.Remove(this.FindPart(nPart));
        }
        this.m_partList.Add(new CPartVO(nPart, nGearId, nEnchantLevel));
        this.AddEquipment(nPart, nEnchantLevel);
        if (nPart == 6)
        {
            CPlayerObject player = base.GetComponent<CPlayerObject>();
            Animator animator = base.GetComponent<Animator>();
            bool bFirst = this.m_nWeaponIdx == 0;
            animator.SetBool("first", bFirst);
            animator.SetBool("second", !bFirst);
            animator.SetBool("change", true);
            if (player != null)
            {
                player.WeaponIndex = this.m_nWeaponIdx;
            }
        }
    }
}
