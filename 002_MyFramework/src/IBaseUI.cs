using System;

public interface IBaseUI
{
    void BringTop();
    void Destroy();
    void Hide();
    Action OnClose();
    Action OnFinishShow();
    void Show();
}
