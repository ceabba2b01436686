internal sealed class ObservableSubscriber : Svelto.Observer.Observer {
    // Initializes a new instance of the ObservableSubscriber class.
    public ObservableSubscriber(Svelto.Observer.Observable observable) : base(observable) {
    }
}
