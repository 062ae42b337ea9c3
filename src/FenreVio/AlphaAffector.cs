/*
 * Fades an entity, and optionally its bound entities, from full opacity toward m_toAlpha and back.
 * A three-stage state machine drives OnUpdateImp: fade in over m_fadein seconds, hold, then fade
 * out over the last m_fadeout seconds of m_duration. A negative duration holds indefinitely.
 * OnPlayImp prepares the render components through DoAlpha before any fade value is applied, and
 * RestoreImp puts the materials back for the owner and binders.
 */
using System;
using UnityEngine;

namespace FenreVio
{
    class AlphaAffector : AffectorBase
    {
        //配置相关
        public float m_fadein;
        public float m_fadeout;
        public float m_toAlpha;

        //运行相关
        Int32 _state=0;//目前所处阶段(0 渐变透明阶段, 1 保持透明阶段, 2 恢复不透明阶段)

        protected override void OnUpdateImp(float deltaTime)
        {
            if (_state == 0)//渐变透明中(从不透明-》透明)
            {
                // Example: with m_fadein 1, m_toAlpha 0.2 and m_timePass 0.5, percent is 0.5 and
                // alpha is 0.6.
                float percent = m_timePass / m_fadein;
                if (percent >= 1f)
                {
                    ExcutedAlphaFade(m_toAlpha);
                    // The return leaves the hold-stage check to the next update.
                    _state = 1;
                    return;
                }
                else
                {
                    float curAlpha = Mathf.Lerp(1f, m_toAlpha, percent);
                    ExcutedAlphaFade(curAlpha);
                }
                return;
            }

            if (_state == 1)//已经到达透明状态
            {
                if (m_duration < 0)//恒常状态
                {
                    return;
                }

                // There is no return after the switch, so the fade-out starts in this same update.
                // Example: with duration 4 and fadeout 1, the switch happens once m_timePass
                // reaches 3.
                if (m_duration - m_timePass <= m_fadeout)//持久时间到点，开始转为非透明
                {
                    _state = 2;
                }
            }

            if (_state == 2)//从透明到非透明的效果
            {
                // percent falls from 1 to 0 as the remaining time runs out. At m_timePass 3.5 of 4
                // with fadeout 1 it is 0.5, which gives an alpha halfway between m_toAlpha and 1.
                float percent = (m_duration - m_timePass) / m_fadeout;
                if (percent <= 0f)
                {
                    // Only the owner is restored here; the binders are restored in RestoreImp
                    // through End.
                    RenderEffectSystem.RestoreMaterial(m_owner.m_renderComponent);
                    return;
                }
                float curAlpha = Mathf.Lerp(m_toAlpha, 1f, (1f - percent));
                ExcutedAlphaFade(curAlpha);
            }
        }

        void ExcutedAlphaFade(float alpha)
        {
            RenderEffectSystem.DoAlphaFade(m_owner.m_renderComponent, alpha);
            if (m_includeBinders)
            {

           
                RenderComponent[] indexArray;
                // The binder array is rebuilt on every call, so binders added or removed mid-fade
                // are picked up.
                GetBindersRenderComponents(out indexArray);
                for (int i = 0; i < indexArray.Length; ++i)
                {
                    RenderEffectSystem.DoAlphaFade(indexArray[i], alpha);
                }
            }
        }

        private void GetBindersRenderComponents(out RenderComponent[] array)
        {
            // The array is sized from Count and then filled by enumerating the same collection.
            // Each entry's Key supplies a render component.
            array = new RenderComponent[m_owner.m_BinderMgr.Entitys.Count];

            var enumer = m_owner.m_BinderMgr.Entitys.GetEnumerator();
            int arrayidx = 0;
            while (enumer.MoveNext())
            {
                array[arrayidx++] = enumer.Current.Key.m_renderComponent;
            }
            enumer.Dispose();
        }

        protected override void OnPlayImp()
        {
            RenderComponent[] bindersComponenets = null;
            if (m_includeBinders)
            {
                GetBindersRenderComponents(out bindersComponenets);
            }

            // bindersComponenets stays null when binders are excluded.
            RenderEffectSystem.DoAlpha(m_owner.m_renderComponent, bindersComponenets);
            _state = 0;
        }

        protected override void RestoreImp()
        {
            if (m_includeBinders)
            {
                var enumer = m_owner.m_BinderMgr.Entitys.GetEnumerator();
                while (enumer.MoveNext())
                {
                    RenderEffectSystem.RestoreMaterial(enumer.Current.Key.m_renderComponent);
                }
                enumer.Dispose();
            }
            RenderEffectSystem.RestoreMaterial(m_owner.m_renderComponent);
        }

        #region IPoolObj<int>
        public override void reset()
        {
            base.reset();
            m_fadein = 0f;
            m_fadeout = 0f;
            m_toAlpha = 0f;
            // The stage goes back to fade-in so a reused instance starts fresh.
            _state = 0;
        }        
        #endregion
    }
}
