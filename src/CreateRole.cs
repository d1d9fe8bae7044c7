/*
 * Each inventory slot holds either a hero card or an equipment box and turns clicks on the board
 * into placing, upgrading or equipping. ClickCreateRole lights this slot, turns off the lights of
 * other active slots and registers the slot as GM.CurrentCard. It enters create mode when
 * boxInfo.Name is empty and equip mode otherwise. Update then reacts only in the current card's
 * slot. In create mode, a click on ground spawns or moves a preview whose two buttons call SurePos
 * or CancelPos, and a click on a matching placed hero upgrades it. In equip mode, a click on an
 * unequipped hero hands over the box. Using up the card decrements GP.number and hides the slot.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class CreateRole : MonoBehaviour
{
    /// <summary>
    /// Only the first four entries are used, so the array needs at least four.
    /// </summary>
    public GameObject[] Lights;

    private Ray ray;
    private RaycastHit hit;

    /// <summary>
    /// Unconfirmed preview hero; null while no preview exists.
    /// </summary>
    private GameObject roleGo;
    private GameManger GM;
    private GridBackPack GP;
    private string rolename;
    private int level;
    /// <summary>
    /// An empty Name marks the slot as a hero card. SetRole clears it and SetEquip fills it.
    /// </summary>
    private BoxInfo boxInfo;

    private bool isCreate;
    private bool isEquip;
    void Start()
    {
        GM=GameManger.Instance;
        GP=GridBackPack.Instance;
        
    }

    void Update()
    {
        
        
        
        
        // Every active slot runs Update, but only the one registered as GM.CurrentCard handles the
        // click.
        if(Input.GetMouseButtonDown(0)&&GM.CurrentCard==transform)
        {
            if(isCreate)
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if(Physics.Raycast(ray,out hit))
                {
                    
                    //创建角色
                    if(hit.collider.gameObject.tag=="role"&&rolename+"(Clone)"==hit.collider.gameObject.name)
                    {
                        // SurePos switches child 0 on when placement is confirmed; the upgrade
                        // applies only while it is active.
                        if(hit.transform.GetChild(0).gameObject.activeInHierarchy)
                        {
                            Role role = hit.collider.gameObject.GetComponent<Role>();
                            // At level 5 the click does nothing and the card stays in the slot.
                            if(role.Level<5)
                            {
                                role.SetLevel();
                                DisableLight();
                                // A preview already opened from this card is discarded, because
                                // the card is spent on the upgrade instead.
                                if(roleGo!=null)
                                {
                                    Destroy(roleGo);
                                    roleGo=null;
                                }
                                
                                isCreate=false;
                                GP.number--;

                                
                                role=null;
                                gameObject.SetActive(false);
                            }
                        }
                        
                    }
                    // The preview spawns at, or jumps to, the clicked tile's position.
                    if(hit.collider.gameObject.tag=="earth")
                    {
                        
                        
                        if(roleGo==null)
                        {
                            GameObject go=Resources.Load<GameObject>("Role/"+rolename);
                        
                            roleGo = Instantiate( go,hit.transform.position, Quaternion.identity);
                            // The confirm and cancel buttons are told apart only by their order in
                            // the prefab's hierarchy.
                            roleGo.GetComponentsInChildren<Button>()[0].onClick.AddListener(SurePos);
                            roleGo.GetComponentsInChildren<Button>()[1].onClick.AddListener(CancelPos);
                            
                        }
                        else
                            roleGo.transform.position=hit.transform.position;
                        
                    }
                }
                
            }
            else if(isEquip)
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if(Physics.Raycast(ray,out hit))
                {
                    if(hit.collider.gameObject.tag=="role")
                    {
                        Role role = hit.collider.gameObject.GetComponent<Role>();
                        // Heroes that already hold equipment ignore the click, and the box stays
                        // in the slot.
                        if(role.Equip.Name=="")
                        {
                            GM.SetCurrentRole(role.transform);
                            role.GetEquipment(boxInfo);
                            GM.SetableRoleInfo(true);
        
                            DisableLight();
                            
                            GP.number--;
                            // Resets the slot to the empty Name that marks a hero card.
                            boxInfo.Name="";
                            isEquip=false;
                            gameObject.SetActive(false);
                        }
                    }
                    
                }
            }
        }
    }
    public void ClickCreateRole()
    {
        Color c=Color.cyan;
        // Hero cards take their light color from level: 1 is cyan, 2 magenta, 3 yellow, and any
        // other level keeps cyan. Boxes always light cyan.
        if(boxInfo.Name=="")
        {
            switch(level)
            {
                case 1:c=Color.cyan;break;
                case 2:c=new Color(1,0,1,1);break;
                case 3:c=Color.yellow;break;
            }
            for(int i=0;i<4;i++)
            {
                Lights[i].GetComponent<Image>().color=c;
                Lights[i].SetActive(true);
            }
            // Leaves only this slot highlighted. Every entry of GP.Grids must carry a CreateRole.
            for(int i=0;i<GP.Grids.Length;i++)
            {
                if(GP.Grids[i].activeInHierarchy&&GP.Grids[i]!=gameObject)
                {
                    GP.Grids[i].GetComponent<CreateRole>().DisableLight();
                }
            }
            isCreate=true;
            isEquip=false;
        }
        else
        {
            for(int i=0;i<4;i++)
            {
                Lights[i].GetComponent<Image>().color=c;
                Lights[i].SetActive(true);
            }
            for(int i=0;i<GP.Grids.Length;i++)
            {
                if(GP.Grids[i].activeInHierarchy&&GP.Grids[i]!=gameObject)
                {
                    GP.Grids[i].GetComponent<CreateRole>().DisableLight();
                }
            }
            GM.SetCurrentRole(transform);
            GM.SetableRoleInfo(false);
            // In equip mode the info panel shows the box's description.
            GM._RoleInfo.text=boxInfo.Info;
            isCreate=false;
            isEquip=true;
        }
        GM.CurrentCard=transform;
    }
    public void DisableLight()
    {
        for(int i=0;i<4;i++)
        {
            Lights[i].SetActive(false);
        }
    }
    public void SurePos()
    {
        // ChangePopulace decides from the card's level whether the hero fits; if not, the preview
        // is discarded and the card stays.
        if(!GM.ChangePopulace(level))
        {
            CancelPos();
            return;
        }
        // The help shows only once, because the flag flips to "true".
        if(GameData.Dic["FirstGame"]=="false")
        {
            
            FIrstHelp.Instance.ShowHelpInfo();
            GameData.SetGameData("FirstGame","true");
            
        }
        roleGo.transform.GetChild(0).gameObject.SetActive(true);
        roleGo.transform.GetChild(1).gameObject.SetActive(false);
        // GetComponentsInChildren skips inactive objects by default, so once the confirm button is
        // hidden, the same [0] on the next line finds the cancel button and hides it.
        roleGo.GetComponentsInChildren<Button>()[0].gameObject.SetActive(false);
        roleGo.GetComponentsInChildren<Button>()[0].gameObject.SetActive(false);
        roleGo.GetComponent<Role>().isAttack=true;
        // GM.Role is the list DPSRanking reads to build its table.
        GM.Role.Add(roleGo);
        GM.SetCurrentRole(roleGo.transform);
        GM.SetableRoleInfo(true);

        isCreate=false;
        roleGo=null;
        DisableLight();
        
        GP.number--;
        
        gameObject.SetActive(false);
    }
    public void CancelPos()
    {
        // The card stays in the slot, and with isCreate false it must be clicked again before the
        // next placement.
        Destroy(roleGo);
        DisableLight();
        isCreate=false;
        roleGo=null;
        
    }
    /// <summary>
    /// Clearing Name marks the slot as a hero card, so ClickCreateRole takes the create branch.
    /// </summary>
    public void SetRole(CardInfo cardinfo)
    {
        rolename=cardinfo.rolename;
        level=cardinfo.level;
        boxInfo.Name="";
    }
    public void SetEquip(BoxInfo boxinfo)
    {
        boxInfo=boxinfo;
    }
}
