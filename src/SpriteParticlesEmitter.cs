/*
 * Pools child GameObjects, each with a SpriteRenderer, Rigidbody2D and EdgeCollider2D, and fires
 * them outward from this object's position as physics-driven sprite particles. Awake builds a
 * PhysicsMaterial2D that all particles share, fills the pool and sets the layer collision rules.
 * Update rebuilds the pool when particleAmount changes and reapplies collision rules when the mask
 * changes. It also starts a burst when emit is set, or when looping and no particles are alive. A
 * burst places and pushes each pooled particle, then watchParticlesLifespan ages them each frame,
 * hiding them and lowering _lifeParticles until it reaches zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteParticlesEmitter : MonoBehaviour
{
  /// <summary>
  /// Wraps one pooled GameObject; the constructor deactivates it so a pooled particle stays hidden
  /// until a burst activates it.
  /// </summary>
  private class Particle
  {
    private GameObject _gameObject;
    
    private float _lifespan;
    /// <summary>
    /// Holds the value last assigned through lifespan, so dissipate can measure how far through the
    /// final third a particle is.
    /// </summary>
    private float _intialLifespan;
    private Vector3 _position = new Vector3();
    /// <summary>
    /// Full-size scale; setActive reapplies it so a particle that dissipate shrank returns to full
    /// size when reused.
    /// </summary>
    private Vector3 _scale = new Vector3();
    private Vector2 _force = new Vector2();
    
    public Particle(GameObject value)
    {
      _gameObject = value;
      _gameObject.SetActive(false);
    }
    
    public bool isActive()
    {
      return _gameObject.activeSelf;
    }
    
    public void setActive(bool value)
    {
      _gameObject.SetActive(value);
      setScale(_scale);
    }
    
    public void setPosition(Vector3 value)
    {
      _position.Set(value.x, value.y, value.z);
      _gameObject.transform.position = _position;   
    }
    
    /// <summary>
    /// Setting lifespan also resets _intialLifespan, so dissipate's shrink threshold is measured
    /// from the last assigned value.
    /// </summary>
    public float lifespan
    {
      get
      {
        return _lifespan;
      }   
      set
      {
        _lifespan = value;
        _intialLifespan = value; 
      }
    }

    public void setScale(Vector3 value)
    {
      _scale.Set(value.x, value.y, value.z);
      _gameObject.transform.localScale = _scale;
    }

    /// <summary>
    /// Counts down by the frame time and, in the last third of the initial lifespan, scales
    /// linearly from full size toward zero. Example: an initial 3 s gives a 1 s threshold; at 0.5 s
    /// left the factor is 0.5, half size. Lerp clamps its factor, so a negative lifespan gives zero
    /// scale.
    /// </summary>
    public void dissipate()
    {
      _lifespan -= Time.deltaTime;

      if (_lifespan < _intialLifespan / 3f)
      {
        _gameObject.transform.localScale = Vector3.Lerp(Vector3.zero, _scale, _lifespan / (_intialLifespan / 3f));   
      }
    }

    /// <summary>
    /// An impulse changes velocity at once rather than pushing over time; updateParticles zeroes
    /// velocity first so bursts don't stack.
    /// </summary>
    public void setForce(float forceX, float forceY)
    {
      _force.Set(forceX, forceY);
      _gameObject.GetComponent<Rigidbody2D>().AddForce(_force, ForceMode2D.Impulse);
    }

    public void setVelocity(Vector2 value)
    {
      _gameObject.GetComponent<Rigidbody2D>().velocity = value;
    }

    public void setGravityScale(int value)
    {
      _gameObject.GetComponent<Rigidbody2D>().gravityScale = value;
      // A random drag from 0 to 3 makes particles in one burst slow at different rates.
      _gameObject.GetComponent<Rigidbody2D>().drag = UnityEngine.Random.Range(0f, 3f);
    }

    public void canCollide(bool value)
    {
      _gameObject.GetComponent<Collider2D>().enabled = value;  
    }
    
    public void destroy()
    {
        GameObject.Destroy(_gameObject);
    }
  }
  
  /// <summary>
  /// Setting emit triggers one burst on the next Update, which then clears it.
  /// </summary>
  public bool emit;
  /// <summary>
  /// When true, Update starts a new burst as soon as _lifeParticles is zero or below.
  /// </summary>
  public bool loop;
  public bool dissipate;
  
  [Range(0, 50)]
  public int particleAmount = 10;
  [Range(0, 10)]
  public float particleLifespan = 3;
  [Range(0, 10)]
  public int force = 5;
  
  /// <summary>
  /// A zero component spreads force both ways on that axis; a nonzero component draws between that
  /// component and component times force, biasing the direction.
  /// </summary>
  public Vector2 sparseDirection;
  [Range(1, 4)]
  public int gravityScale = 1;
  [Range(0, 1)]
  public float friction = 1;
  [Range(0, 1)]
  public float bounciness;
  
  /// <summary>
  /// -1 sets every bit, so by default the emitter's layer collides with all layers; a mask of 0
  /// turns particle colliders off.
  /// </summary>
  public LayerMask collideWith = -1;
    
  public Sprite[] sprites;

  /// <summary>
  /// Only grows; entries past particleAmount stay inactive but are kept for reuse.
  /// </summary>
  private List<Particle> _particlesPool;

  /// <summary>
  /// Pool size at the last setup, compared with particleAmount in Update to detect edits.
  /// </summary>
  private int _enabledPooledParticles;
  /// <summary>
  /// Particles still alive in the current burst; the lifespan watcher runs while this is positive.
  /// </summary>
  private int _lifeParticles;

  private LayerMask _collidesWith;
  /// <summary>
  /// Awake sets this to (-1,-1,-1), so unless localScale is exactly that, the first Update pushes
  /// the real scale to the particles.
  /// </summary>
  private Vector3 _spriteScale;
  /// <summary>
  /// Shared by every particle collider, so changing bounciness or friction here affects all
  /// particles at once.
  /// </summary>
  private PhysicsMaterial2D _particlesMaterial;
  
  public void Awake()
  {
    // Without sprites no particle could get an image, so the component disables itself and builds
    // no pool.
    if(this.sprites == null || this.sprites.Length == 0)
    {
      Debug.LogError("Failed. Script has no sprites.", this.gameObject);
      enabled = false;
      return;
    }
    
    _spriteScale = new Vector3(-1f, -1f, -1f);
    _particlesMaterial = new PhysicsMaterial2D(name + "_material");
    _particlesMaterial.bounciness = bounciness;
    _particlesMaterial.friction = friction;

    setupParticlesPool();
    adjustCollisionLayers();  
  }

  void Update()
  {
    // Rebuilding the pool stops any running burst and hides every particle.
    if (this.particleAmount != _enabledPooledParticles)
    {
      setupParticlesPool();   
    }
    
    if (_collidesWith != collideWith)
    {
      adjustCollisionLayers();   
    }
    
    // _lifeParticles is 0 right after pool setup, so a looping emitter starts its first burst
    // immediately.
    if ((this.emit) || (this.loop && _lifeParticles <= 0))
    {
      this.emit = false;
      StopCoroutine("updateParticles");
      _lifeParticles = this.particleAmount;
      StartCoroutine("updateParticles", true);
    }
    
    if (_spriteScale != transform.localScale || _particlesMaterial.bounciness != bounciness || _particlesMaterial.friction != friction)
    {
      for (int i = 0; i < this.particleAmount; i++)
      {
        _particlesMaterial.bounciness = bounciness;
        _particlesMaterial.friction = friction;
        
        _spriteScale = transform.localScale;
        _particlesPool[i].setScale(_spriteScale);
      }
    }
  }

  /// <summary>
  /// Public burst trigger doing what the emit flag does in Update; it stops a previous burst before
  /// restarting.
  /// </summary>
  public void emitParticles()
  {
    this.emit = false;
    StopCoroutine("updateParticles");
    _lifeParticles = this.particleAmount;
    StartCoroutine("updateParticles", true);
  }

  /// <summary>
  /// Activates each of the first particleAmount particles at the emitter, resets scale, velocity
  /// and lifespan, randomizes gravity and applies a random impulse. Example: force 5 and
  /// sparseDirection (1, 0) draw force from [5, 6]; forceX from between 1 and force, so always
  /// rightward; forceY from [-force, force].
  /// </summary>
  private void updateParticles(bool emitParticles)
  { 
    StopCoroutine("watchParticlesLifespan");
    
    for (int i = 0; i < this.particleAmount; i++)
    {
      Particle particle = _particlesPool[i];

      particle.setActive(true);
      particle.setScale(_spriteScale);
      particle.lifespan = UnityEngine.Random.Range(this.particleLifespan, (this.particleLifespan + 2));
      
      particle.setPosition(transform.position);
      
      // The int overload of Random.Range excludes its max, so this yields gravityScale itself.
      particle.setGravityScale(UnityEngine.Random.Range(this.gravityScale, this.gravityScale + 1));
      particle.setVelocity(Vector2.zero);
      
      float force = UnityEngine.Random.Range(this.force, this.force + 1f);
      
      float forceX;
      float forceY;
      
      if(this.sparseDirection.x == 0)
      {
        forceX = UnityEngine.Random.Range(-force, force);   
      }
      else
      {
        forceX = UnityEngine.Random.Range(this.sparseDirection.x, this.sparseDirection.x * force);       
      }
      
      if(this.sparseDirection.y == 0)
      {
        forceY = UnityEngine.Random.Range(-force, force);   
      }
      else
      {
        forceY = UnityEngine.Random.Range(this.sparseDirection.y, this.sparseDirection.y * force);       
      }
      
      particle.setForce(forceX, forceY);

      // A mask of 0 collides with nothing, so the collider is disabled outright.
      if(this.collideWith.value == 0)
      {
        particle.canCollide(false);   
      }
      else
      {
        particle.canCollide(true); 
      }

      particle.lifespan = UnityEngine.Random.Range(this.particleLifespan, particleLifespan + 1f);
    }
    
    // The watcher is started only when particles were counted in by the caller.
    if (emitParticles && _lifeParticles > 0)
    {
      StartCoroutine("watchParticlesLifespan");
    }   
  }

  /// <summary>
  /// Builds a child object with a randomly chosen sprite, a Rigidbody2D and an EdgeCollider2D using
  /// the shared material. The edge is a polyline through the sprite's extents; extents (0.5, 0.25)
  /// give (0,-0.25), (0,0.25), (0.5,0), (-0.5,0).
  /// </summary>
  private Particle createNewParticle(string name)
  {
    GameObject particleObject = new GameObject(name);
    particleObject.transform.parent = transform;
    // The child takes the emitter's layer because adjustCollisionLayers sets the collision rules
    // for that layer.
    particleObject.layer = gameObject.layer;
    particleObject.AddComponent<SpriteRenderer>();   
    
    SpriteRenderer spriteRenderer = particleObject.GetComponent<Renderer>() as SpriteRenderer;
    
    int spriteIndex = UnityEngine.Random.Range(0, sprites.Length);
    
    spriteRenderer.sprite = this.sprites[spriteIndex];
    
    particleObject.AddComponent<Rigidbody2D>();    
    particleObject.AddComponent<EdgeCollider2D>();
    
    (particleObject.GetComponent<Collider2D>() as EdgeCollider2D).sharedMaterial = _particlesMaterial;
        
    float extentX = spriteRenderer.sprite.bounds.extents.x;
    float extentY = spriteRenderer.sprite.bounds.extents.y;
    (particleObject.GetComponent<Collider2D>() as EdgeCollider2D).points = new Vector2[] { new Vector2(0f, -extentY), new Vector2(0f, extentY), new Vector2(extentX, 0f), new Vector2(-extentX, 0f) };
    
    return new Particle(particleObject);
  }

  /// <summary>
  /// Grows the pool to particleAmount if needed and hides every entry. Example: with 10 pooled and
  /// particleAmount 15, entries 10 to 14 are created; with particleAmount 5, all 10 stay pooled and
  /// hidden.
  /// </summary>
  private void setupParticlesPool()
  {
    if (_particlesPool == null)
    {
      _particlesPool = new List<Particle>();   
    }
    
    this.StopCoroutine("updateParticles");
    this.StopCoroutine("watchParticlesLifespan");

    int maxParticles = Mathf.Max(particleAmount, _particlesPool.Count);
    
    for (int i = 0; i < maxParticles; i++)
    {
      // The pool grows only here, one entry per step, so i equals Count exactly when index i does
      // not exist yet.
      if (i == _particlesPool.Count)
      {
        Particle particle = createNewParticle(name + "_particle_" + i);
        _particlesPool.Add(particle);       
      }

      _particlesPool[i].setActive(false);   
    }
    
    _enabledPooledParticles = particleAmount;
    _lifeParticles = 0;
  }
  
  /// <summary>
  /// Each frame, ages the active particles among the first _enabledPooledParticles entries; any
  /// whose lifespan reaches zero is clamped, hidden and removed from the live count. The coroutine
  /// ends when the count hits zero, which lets a looping emitter restart.
  /// </summary>
  private IEnumerator watchParticlesLifespan()
  {
    while(_lifeParticles > 0)
    {
      for (int i = 0; i < _enabledPooledParticles; i++)
      {
        Particle particle = _particlesPool[i];
        
        if(particle.isActive())
        {
          if (this.dissipate)
          {
            particle.dissipate();    
          }
          else
          {
            particle.lifespan -= Time.deltaTime;            
          }

          if(particle.lifespan <= 0)
          {
            particle.lifespan = 0;
            particle.setActive(false);
            _lifeParticles--;
          }
        }
      }  

      // Yielding 0 resumes on the next frame.
      yield return 0;
    }
  }

  /// <summary>
  /// Sets project-wide Physics2D rules between the emitter's layer and all 32 layers, so they also
  /// apply to other objects on that layer.
  /// </summary>
  private void adjustCollisionLayers()
  {
    _collidesWith = collideWith;
    int gameObjectLayer = gameObject.layer;

    for (int i = 0; i < 32; ++i)
    {
      bool ignore = true;
      
      // OR-ing in bit i leaves the mask unchanged only if the bit is already set. Example: mask 5
      // with i = 2 stays 5, so it collides; with i = 1 it becomes 7, so that layer is ignored.
      if ((collideWith.value | (1 << i)) == collideWith.value)
      {
        ignore = false;
      } 
      
      Physics2D.IgnoreLayerCollision(gameObjectLayer, i, ignore);
    }
  }

  /// <summary>
  /// Stops looping and both coroutines, destroys every pooled particle object, then the emitter's
  /// own GameObject.
  /// </summary>
  public void destroy()
  {
    this.loop = false;
    this.emit = false;
    
    this.StopCoroutine("updateParticles");
    this.StopCoroutine("watchParticlesLifespan");
    
    if (_particlesPool != null && _particlesPool.Count > 0)
    {
      foreach(Particle particle in _particlesPool)
      {
        particle.destroy();
      }   
    }
    
    Destroy(this.gameObject);
  }
}
