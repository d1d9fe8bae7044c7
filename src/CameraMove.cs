/*
 * Drags the camera across the x–z plane while the left mouse button is held. A press starts a drag
 * only when the raycast under the cursor hits a collider on layer 17. Movement runs opposite to
 * the mouse motion and stops going further outward once x or z reaches 4 or -4.
 */
using UnityEngine;
using DG.Tweening;
public class CameraMove : MonoBehaviour
{
    public float xSensitivity; //可调整x轴鼠标灵敏度
    public float ySensitivity; //可调整y轴鼠标灵敏度
    private Ray ray;
    private RaycastHit hit;
    private Vector3 startPos;
    private bool ison=true;
    
    void Start()
    {
        
    }
    void Update()
    {
        
        
        if(Input.GetMouseButtonDown(0))
        {
            
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // If the ray hits nothing, ison keeps its previous value, so a press on empty space
            // behaves like the last press that hit something.
            if(Physics.Raycast(ray,out hit))
            {
                if(hit.collider.gameObject.layer==17)
                {
                    ison=true;
                }
                else
                {
                    ison=false;
                }
            }
        }
        if(Input.GetMouseButton(0)&&ison)
        {
            float x = Input.GetAxis("Mouse X") * xSensitivity; //获取X轴上鼠标移动方向
            float y = Input.GetAxis("Mouse Y") * ySensitivity; //获取y轴上鼠标移动方向
            
            // The move is -x, so a negative x pushes the camera toward +x; that is blocked at x >=
            // 4, and a positive x is blocked at x <= -4. A single step can still carry it slightly
            // past the edge.
            if((x<0&&transform.position.x>=4)||(x>0&&transform.position.x<=-4))
            {
                x=0;
            }
            if((y<0&&transform.position.z>=4)||(y>0&&transform.position.z<=-4))
            {
                y=0;
            }
            transform.position += new Vector3(-x, 0, -y); //将物体在空间上沿着x轴，z轴移动
            
        }
        
    }
}
