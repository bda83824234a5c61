// Stand-in for the Smart2DWaypoints asset (Assets.Plugins.Smart2DWaypoints.Scripts): a Path whose
// children are its waypoints, and a WaypointsMover that moves its object along a path.
using UnityEngine;

namespace Assets.Plugins.Smart2DWaypoints.Scripts
{
    public enum LoopType { None }

    public class Path : MonoBehaviour
    {
        public Vector3 Ponto(int i) => transform.GetChild(i).position;
        public int Pontos => transform.childCount;
    }

    public class WaypointsMover : MonoBehaviour
    {
        public float Speed = 1;
        public LoopType LoopType = LoopType.None;
        public bool IsAlignToDirection;
        public float RotationOffset;
        Path caminho;
        int proximo;

        public void Go(Path path)
        {
            caminho = path;
            proximo = 1;
        }

        void Update()
        {
            if (caminho == null || proximo >= caminho.Pontos) return;
            float passo = Speed * Time.deltaTime;
            while (passo > 0 && proximo < caminho.Pontos)
            {
                Vector3 alvo = caminho.Ponto(proximo);
                Vector3 d = alvo - transform.position;
                d.z = 0;
                float dist = d.magnitude;
                if (IsAlignToDirection && dist > 1e-4f)
                    transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg + RotationOffset);
                if (dist <= passo)
                {
                    transform.position = new Vector3(alvo.x, alvo.y, transform.position.z);
                    passo -= dist;
                    proximo++;
                }
                else
                {
                    transform.position += d / dist * passo;
                    passo = 0;
                }
            }
        }
    }
}
