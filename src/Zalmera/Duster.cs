/*
 * Sweeps away spider webs: dragging onto a SpiderWeb container plays a sound, spawns the particle
 * effect at the web and destroys the web half a second later.
 */
using UnityEngine;

namespace Zalmera {
    public class Duster : MonoBehaviour
    {
        PickController pc;
        public ParticleSystem ps;
        Container lastContainer;
        bool alreadCalled;
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += HandleMouseDragCollHit;

            // Starting inside a container, register with it and sit at the holding offset.
            if (GetComponentInParent<Container>() != null)
            {
                GetComponentInParent<Container>().Receive(pc);
                transform.localPosition = new Vector3(pc.HoldingOffsetX, pc.HoldingOffsetY, 0);
            }
        }

        void HandleMouseDragCollHit(Container cont)
        {
            if (cont.tagName == TagName.SpiderWeb && !alreadCalled)
            {
                // Blocks further sweeps until the pending destroy has run.
                alreadCalled = true;

                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "feather dust brush");

                lastContainer = cont;
                Instantiate(ps, lastContainer.transform.position, Quaternion.identity);
                Invoke("DestroySpiderWeb", .5f);
            }
        }

        void DestroySpiderWeb()
        {
            lastContainer.GetComponent<PickController>().SelfDestroy();
            alreadCalled = false;
        }
    }
}
